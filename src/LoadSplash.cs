using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadSplash : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		// Scaled time must run, or the one-second wait in Load never ends.
		Time.timeScale = 1;

		StartCoroutine("Load");
	}

	// Update is called once per frame
	void Update () {

	}

	IEnumerator Load()

	{
		yield return new WaitForSeconds(1f);

		AdsManager.Instance.ShowApplovinBannerTop ();

		AdsManager.Instance.ShowAppLovinInt ();

		
			// Loads the main menu after the banner and interstitial are requested.
			SceneManager.LoadSceneAsync("MainMenu");	
		
		
	}
}
