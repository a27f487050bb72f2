/*
 * Drives the weapon selection screen, where current indexes the weapon objects and the matching
 * price, name and stat arrays. Next and previous move current with wraparound and show the chosen
 * weapon after a short delay. Each frame the UI is redrawn from current, and the buy or play
 * controls depend on whether a "currentWeapon" plus index pref exists. BuyObject spends
 * ScoreManager score to create that pref, and Play stores the index under plain "currentWeapon"
 * before loading the Day scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using CandyCoded.HapticFeedback;
using UnityEngine.Advertisements;
using UITrailRenderer;
public class WeaponSwitch : MonoBehaviour
{
    public GameObject[] weapon;
    public int current;
    public int ancientCurrent;
    int total;

    public Image damageSlider;
    public float[] damagesValues;

    public Image rangeSlider;
    public float[] rangeValues;

    public Image powerSlider;
    public float[] powerValues;

    public Image ammoSlider;
    public float[] ammoValues;

    public Text Name;
    public GameObject nextBtn, preBtn;
    public GameObject playButton;
    public GameObject lockButton;
    public int[] prices;
    public Text priceText;
    public Text ancientModeText;
    public string[] gameObjectNames;

    public Text nameText;
    public GameObject NotEnough;
    public GameObject buy;
    public GameObject Unloced;
    public GameObject onlyAncientMode;
    public GameObject loadingSplash;
    public GameObject chekConnection;
    private void Awake()
    {
        // The inspector value of ancientCurrent is the starting selection; setting it in Awake
        // puts it in place before Start shows it.
        current = ancientCurrent;
    }
    void Start()
    {
        Time.timeScale = 1;
        ancientModeText.gameObject.SetActive(false);
        onlyAncientMode.gameObject.SetActive(false);
        total = weapon.Length;
        StartCoroutine(Switch(current));

        
        // The plain currentWeapon key exists only after Play, so on a first run the starting
        // weapon is marked owned. Both keys name the same index, because Awake made current equal
        // to ancientCurrent.
        if (!PlayerPrefs.HasKey("currentWeapon"))
        { 
            PlayerPrefs.SetInt("currentWeapon" + current.ToString(), 1);
            PlayerPrefs.SetInt("currentWeapon" + ancientCurrent.ToString(), 1);
        }   
        Debug.Log(PlayerPrefs.GetInt("currentWeapon"));
    }

    void Update()
    {
        priceText.text = prices[current].ToString();
        nameText.text = gameObjectNames[current];
        
        

        SwitchProps();
        // Only the existence of the key counts as unlocked; the value stored under it is not read.
        if (PlayerPrefs.HasKey("currentWeapon"+ current.ToString()))
        {
            buy.gameObject.SetActive(false);
            playButton.gameObject.SetActive(true);
            lockButton.gameObject.SetActive(false);
            Unloced.gameObject.SetActive(true);
        }
        else
        {
            buy.gameObject.SetActive(true);
            playButton.gameObject.SetActive(false);
            lockButton.gameObject.SetActive(true);
            Unloced.gameObject.SetActive(false);
        }
    }

   

    public void nextVehicle()
    {
        weapon[current].gameObject.GetComponent<Animator>().SetTrigger("Exit");
        nameText.gameObject.GetComponent<Animation>().Play("objName");
        // This wraps around: with 4 weapons, current 3 goes to 0. The Exit trigger fires on the
        // old weapon before the index changes.
        if(current < total - 1)
        {
            current += 1;
            StartCoroutine(Switch(current));
        }
        else
        {
            current = 0;
            StartCoroutine(Switch(current));
        }
    }

    public void preVehicle()
    {
        weapon[current].gameObject.GetComponent<Animator>().SetTrigger("Exit");
        nameText.gameObject.GetComponent<Animation>().Play("objName");
        // With 4 weapons, current 0 goes to 3.
        if (current > 0)
        {
            current -= 1;
            StartCoroutine(Switch(current));
        }
        else
        {
            current = total - 1;
            StartCoroutine(Switch(current));
        }
    }

    public void back()
    {
        // An interstitial and the loading splash are shown while the menu scene loads in the
        // background.
        AdsManager.Instance.ShowAppLovinInt();
        loadingSplash.gameObject.SetActive(true);
        SceneManager.LoadSceneAsync("MainMenu");
    }

    IEnumerator Switch(int index)
    {
        // The 0.45 second wait leaves time for the Exit animation, and after it only the weapon at
        // index stays active. Rapid clicks start several of these coroutines, and each one applies
        // its own index in turn.
        yield return new WaitForSeconds(0.45f);

        for (int i = 0; i < total; i++)
        {
            if(i == index)
            {
                weapon[i].gameObject.SetActive(true);
            }
            else
            {
                weapon[i].gameObject.SetActive(false);
            }
        }
    }

    void SwitchProps()
    {
        // Each stat array needs an entry for every weapon index, and Image.fillAmount keeps its
        // value between 0 and 1.
        damageSlider.fillAmount = damagesValues[current];
        rangeSlider.fillAmount = rangeValues[current];   
        powerSlider.fillAmount = powerValues[current];
        ammoSlider.fillAmount = ammoValues[current];

    }

    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=briritor");
    }

    public void Rateus()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.briritor.zombie.halloween.shooting");
    }

    public void Play()
    {
        StartCoroutine(ShowAds());
        PlayerPrefs.SetInt("currentWeapon", current);
        SceneManager.LoadSceneAsync("Day");
    }

    public void BuyObject()
    {
        // For example, a score of 500 and a price of 300 unlocks the weapon and leaves 200. The
        // field is written directly, and ScoreManager's Update then saves it.
        if (ScoreManager.Instance.score >= prices[current])
        {
            NotEnough.gameObject.SetActive(false);
            PlayerPrefs.SetInt("currentWeapon" + current.ToString(), 1);
            ScoreManager.Instance.score = ScoreManager.Instance.score - prices[current];
        }
        else
        {
            NotEnough.gameObject.SetActive(true);
           
        }
    }

   
    public void ShowRewardedAd()
    {
        // This is the same ad flow as the menu's: the 200 reward comes only from a finished Unity
        // Ads video.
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
