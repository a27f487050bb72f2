// Stand-in for Unity Ads (UnityEngine.Advertisements). There is no ad service here: an ad is ready and
// plays to Finished, unless a test sets ready or result.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool ready = true;
		public static ShowResult result = ShowResult.Finished;

		public static bool IsReady(string placementId) { return ready; }
		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Unity ad " + placementId + ": " + result);
			options.resultCallback(result);
		}
	}
}
