/*
 * Runs the main menu. Holding Escape shows the escape panel and hides settings, and mutes every
 * audio source when both sound prefs read "True". No undoes that mute and then shows an
 * interstitial. Other buttons load the inventory, quit, open store pages, or show rewarded ads
 * that pay score through ScoreManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using CandyCoded.HapticFeedback;
using UnityEngine.Advertisements;
using ControlFreak2;
public class MenuManager : MonoBehaviour
{
    public GameObject escape;
    public GameObject setting;
    public GameObject chekConnection;
   
    void Start()
    {
        Time.timeScale = 1;
    }

    void Update()
    {
        // GetKey is true on every frame the key is held, so these steps repeat each frame; audio
        // is muted only when SoundOn and MusicOn are both exactly "True".
        if (CF2Input.GetKey(KeyCode.Escape))
        {
            escape.gameObject.SetActive(true);
            setting.gameObject.SetActive(false);

            if (PlayerPrefs.GetString("SoundOn") == "True" && PlayerPrefs.GetString("MusicOn") == "True")
            {
                AudioSource[] playingAudios = FindObjectsOfType<AudioSource>();
                foreach (AudioSource AS in playingAudios)
                {
                    AS.mute = true;
                }
            }
        }
    }

    public void LoadInventory()
    {
        // The ad coroutine waits 0.5 seconds before calling AdsManager, while the scene load
        // starts at once.
        StartCoroutine(ShowAds());
        SceneManager.LoadSceneAsync("Inventory");
    }

    public void yes()
    {
        Application.Quit();
    }

    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=briritor");
    }

    public void Rateus()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.briritor.zombie.halloween.shooting");
    }

    public void No()
    {
        // This uses the same test as the mute in Update, so the audio muted there is unmuted here.
        if (PlayerPrefs.GetString("SoundOn") == "True" && PlayerPrefs.GetString("MusicOn") == "True")
        {
            AudioSource[] playingAudios = FindObjectsOfType<AudioSource>();
            foreach (AudioSource AS in playingAudios)
            {
                AS.mute = false;
            }
        }
        AdsManager.Instance.ShowAppLovinInt();
    }

    public void ShowRewardedAd()
    {
        // Unity Ads plays when its rewardedVideo placement is ready; otherwise AdsManager's
        // rewarded video is shown, and this class grants nothing on that path.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            AdsManager.Instance.ShowApLovinRewardedVideo();
        }
    }




    /// <summary>
    /// Only Finished grants a reward: 200 is added to the score, which ScoreManager also saves.
    /// Skipped and Failed only log.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                ScoreManager.Instance.AddScore(200);

                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }



    IEnumerator ShowAds()
    {
        yield return new WaitForSeconds(0.5f);
        AdsManager.Instance.ShowUnityApplovin();
    }

}
