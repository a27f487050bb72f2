// Stand-in for AdsManager, the game's bridge to the AppLovin and Unity ad networks: no ad service is
// reached; each call logs the ad it was asked for.
using UnityEngine;

public class AdsManager
{
	public static AdsManager Instance = new AdsManager();

	public void ShowApplovinBannerTop() { Debug.Log("Ad asked: AppLovin top banner"); }
	public void ShowAppLovinInt() { Debug.Log("Ad asked: AppLovin interstitial"); }
	public void ShowUnityApplovin() { Debug.Log("Ad asked: Unity or AppLovin interstitial"); }
	public void ShowApLovinRewardedVideo() { Debug.Log("Ad asked: AppLovin rewarded video"); }
}
