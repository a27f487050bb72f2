/*
 * Runs one level's HUD and panel flow, using the PanelName string as the state that Update reads
 * each frame. Each frame it copies the player's hit points into the health bar and text, counts
 * the level timer down, and turns on one panel. Button handlers and coroutines change PanelName
 * and Time.timeScale, and Update then applies the switch, freezing time on game-over or
 * level-complete. Kills are kept in PlayerPrefs under "ZombieKilled". When the timer runs out, the
 * level-select flag of the mode saved in "mode" is written. Each scene change sets timeScale back
 * to 1 before loading.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class GameMaster : MonoBehaviour
{ 
	public GameObject GamePlayPanel;
	public GameObject PausePanel;
	public GameObject GameOverPanel;
	public GameObject LevelCompletPanel;
	public GameObject Instructions;
	public GameObject LoadingSplash;
	/// <summary>
	/// Update switches on GamePlayPanel, PausePanel, GameOverPanel, LevelCompletPanel or Waiting;
	/// any other value leaves the panels as they are.
	/// </summary>
	public string PanelName;

	public int LevelNo;
	public int ZombieKilled;

	public Text zombiekilledText;
	public Animation textAnim;

	public Text TimerTex;
	/// <summary>
	/// Seconds left in the level; it counts down only in the GamePlayPanel state.
	/// </summary>
	public float TimeLeft;

	public Text HealthText;
	public Image healthimage;
	public FPSPlayer PlayerHealth;
	/// <summary>
	/// Update copies this from PlayerHealth each frame; the fill divides by 100, so 50 hit points
	/// fills half the bar.
	/// </summary>
	public float health;

	public bool togle;


	/// <summary>
	/// Music plays only when the saved MusicOn string is exactly True; a missing key reads as empty
	/// and stops it.
	/// </summary>
	void Awake () 
	{

		if(!PlayerHealth)
		{
			Debug.Log("Assign fps player script to game manager");
		}


		if(PlayerPrefs.GetString("MusicOn") == "True")
		{
			GetComponent<AudioSource>().Play();
		}
		else
		{
			GetComponent<AudioSource>().Stop();

		}
		Time.timeScale = 1;
	}

	/// <summary>
	/// togle starts true so the first game-over or level-complete shows its ad.
	/// </summary>
	void Start()
	{
		AdsManager.Instance.ShowApplovinBannerTop ();
		PanelName = "GamePlayPanel";
		LoadingSplash.gameObject.SetActive (false);
	
		togle = true;
	
	}
	void Update () 
	{
		health = PlayerHealth.hitPoints;
		healthimage.fillAmount = health/100;
		HealthText.text = Mathf.Floor (health).ToString ();


		// Starting the coroutine by name lets GameOverResume stop it by the same name; the check
		// repeats each frame while health stays below 2.1.
		if(health < 2.1f)
		{
			StartCoroutine("WaitForGameOver");
		}

		switch(PanelName)
		{
		case "GamePlayPanel":
			GamePlayPanel.gameObject.SetActive(true);
			PausePanel.gameObject.SetActive(false);
			GameOverPanel.gameObject.SetActive(false);
			LevelCompletPanel.gameObject.SetActive(false);

			// deltaTime is scaled, so the timer stops whenever timeScale is 0.
			TimeLeft -= Time.deltaTime;
			// When time runs out the level is won: the complete panel shows, and the saved mode's
			// next level unlocks.
			if(TimeLeft <= 0)
			{
				TimeLeft = 0;
				// Leaving the gameplay state makes this branch, and the unlock writes below, run
				// only once.
				PanelName = "Waiting";
				StartCoroutine(WaitForLevelComplete());
				// The key is the prefix plus the played level plus one: ancient level 3 sets AL4,
				// which the ancient select screen reads for button index 2.
				if(PlayerPrefs.GetString("mode") == "ancient") PlayerPrefs.SetInt("AL" + (LockingManagementAncient.LevelNumberAncient + 1), 1);
				if(PlayerPrefs.GetString("mode") == "Day") PlayerPrefs.SetInt("MMLD" + (LockingManagementModren.LevelNumberMMD + 1), 1);
				if(PlayerPrefs.GetString("mode") == "Night") PlayerPrefs.SetInt("MMLN" + (LockingManagementModrenNight.LevelNumberMMN + 1), 1);
			}
			// Example: 125.7 seconds gives minute 2 and second 5.7, shown as 02:05.
			float minute = Mathf.Floor(TimeLeft / 60); 
			float second = TimeLeft % 60;
			TimerTex.text = string.Format("{0:00}:{1:00}", minute, Mathf.Floor(second));

			// Re-reading the saved count each frame keeps the text in step with Hitzombie's saves.
			ZombieKilled = PlayerPrefs.GetInt("ZombieKilled");
			zombiekilledText.text = ZombieKilled.ToString();

			break;

		case "PausePanel":
			GamePlayPanel.gameObject.SetActive(false);
			PausePanel.gameObject.SetActive(true);

			GameOverPanel.gameObject.SetActive(false);
			LevelCompletPanel.gameObject.SetActive(false);
			break;
	
		case "GameOverPanel":
			GamePlayPanel.gameObject.SetActive(false);
			PausePanel.gameObject.SetActive(false);
		
			GameOverPanel.gameObject.SetActive(true);
		
			LevelCompletPanel.gameObject.SetActive(false);

			// Setting timeScale to 0 every frame keeps time frozen until a handler changes
			// PanelName.
			Time.timeScale = 0;

			gameObject.GetComponent<AudioSource>().volume=0f ;

			// Update runs every frame, so togle limits the ad and the muting to once; Resume and
			// GameOverResume set it true again.
			if(togle)
			{
				AdsManager.Instance.ShowUnityApplovin ();
				AudioSource[] audioSources = FindObjectsOfType<AudioSource>();
				
				foreach (AudioSource audio in audioSources)
				{
					audio.mute = true;
				}
				togle = false;
			}

			break;

		// Same freeze, music cut and one-time ad as the game-over state.
		case "LevelCompletPanel":
			GamePlayPanel.gameObject.SetActive(false);
			PausePanel.gameObject.SetActive(false);
			
			GameOverPanel.gameObject.SetActive(false);

			LevelCompletPanel.gameObject.SetActive(true);

			gameObject.GetComponent<AudioSource>().volume=0f ;
			Time.timeScale = 0;

			if(togle)
			{
				AdsManager.Instance.ShowUnityApplovin ();
				AudioSource[] audioSources = FindObjectsOfType<AudioSource>();

				foreach (AudioSource audio in audioSources)
				{
					audio.mute = true;
				}
				togle = false;

			}



			break;

		// During the 4 second wait after the timer ends, the level-complete panel shows while time
		// keeps running and no ad plays yet.
		case "Waiting":
			GamePlayPanel.gameObject.SetActive(false);
			PausePanel.gameObject.SetActive(false);
			
			GameOverPanel.gameObject.SetActive(false);
			
			LevelCompletPanel.gameObject.SetActive(true);
			break;
		}
	}
	/// <summary>
	/// Adds 70 to the score and plays the kill text animation with its sound.
	/// </summary>
	public void Hitzombie()
	{
		ScoreManager.Instance.AddScore(70);
		textAnim.Play();
		textAnim.GetComponent<AudioSource>().Play();
		// Adds one to the count last read in Update and saves it, so kills in one frame all count.
		PlayerPrefs.SetInt("ZombieKilled",++ZombieKilled);
	}


	public void ClickHereToContinue()
	{
		Instructions.gameObject.SetActive(false);

		Time.timeScale = 1;
	}


	/// <summary>
	/// The panels change on the next Update, which still runs while timeScale is 0.
	/// </summary>
	public void PausedHere()
	{
		AudioSource[] audioSources = FindObjectsOfType<AudioSource>();
		
		foreach (AudioSource audio in audioSources)
		{
			audio.mute = true;
		}	

		AdsManager.Instance.ShowUnityApplovin ();
		Time.timeScale =0;
		PanelName = "PausePanel";
	}

	/// <summary>
	/// Freezes time and mutes every source without changing PanelName, so the current panel stays;
	/// SettingBackClicked undoes both.
	/// </summary>
	public void SettingClicked()
	{
		Time.timeScale =0;
		AudioSource[] audioSources = FindObjectsOfType<AudioSource>();
		
		foreach (AudioSource audio in audioSources)
		{
			audio.mute = true;
		}
		if(!PausePanel.gameObject.activeSelf && !GameOverPanel.gameObject.activeSelf)
		{
		}
	}

	public void SettingBackClicked()
	{
		Time.timeScale =1;
		AudioSource[] audioSources = FindObjectsOfType<AudioSource>();
		
		foreach (AudioSource audio in audioSources)
		{
			audio.mute = false;
		}
	}

	/// <summary>
	/// PanelName returns to gameplay only if the pause panel is active; from game-over or
	/// level-complete, Update freezes time again on the next frame.
	/// </summary>
	public void Resume()
	{
		AudioSource[] audioSources = FindObjectsOfType<AudioSource>();
		
		foreach (AudioSource audio in audioSources)
		{
			audio.mute = false;
		}
		if(PausePanel.activeSelf)
		{
			PanelName = "GamePlayPanel";
		}
		Time.timeScale = 1;
		togle = true;
	}



	public void Restart()
	{
		AudioListener[] listeners = FindObjectsOfType<AudioListener>();
		
		foreach (AudioListener listener in listeners)
		{
			listener.enabled= true;
		}
		Time.timeScale = 1;
		// Reloads the current scene by its build index.
		Application.LoadLevel(Application.loadedLevel);
	}

	/// <summary>
	/// timeScale is global and carries into the next scene, so it is reset before the async load of
	/// MainMenu.
	/// </summary>
	public void MenuBack()
	{
		AudioListener[] listeners = FindObjectsOfType<AudioListener>();
		
		foreach (AudioListener listener in listeners)
		{
			listener.enabled= true;
		}
		Time.timeScale = 1;
		AdsManager.Instance.ShowAppLovinInt ();
		SceneManager.LoadSceneAsync("MainMenu");
	}
	
	/// <summary>
	/// Leaves a finished level the same way as MenuBack, without re-enabling audio listeners.
	/// </summary>
	public void Next()
	{
		Time.timeScale = 1;
		AdsManager.Instance.ShowAppLovinInt ();
	SceneManager.LoadSceneAsync("MainMenu");
	
	}
	public void OnGun()
	{
		Time.timeScale = 1;
		AdsManager.Instance.ShowAppLovinInt ();
		SceneManager.LoadSceneAsync("Inventory");
		
	}

	public void RateUS () 
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.zombieshooter");
	}
	
	void PlayerSpawnpoint()
	{
		int LevelNo = LockingManagementDesert.LevelNumber-1;
		int savedSpawnPath = LevelNo -1;
	}

		public void Continue()
	{
			Time.timeScale = 1;
	}
	/// <summary>
	/// Shows the rewardedVideo placement only when it is ready, otherwise does nothing; the outcome
	/// arrives in HandleShowResult.
	/// </summary>
	public void ShowRewardedAd()
	{
		Debug.Log(Advertisement.IsReady("rewardedVideo"));
		if (Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
		}
	}
	
	/// <summary>
	/// Only a finished view revives the player; a skipped or failed view leaves the game-over state
	/// as it is.
	/// </summary>
	void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			GameOverResume();
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}

	/// <summary>
	/// Setting hit points to 100 lifts health above the 2.1 check, so Update stops scheduling
	/// game-over.
	/// </summary>
	public void GameOverResume()
	{
		// The game-over waits still frozen with time would bring the game-over screen back.
		StopCoroutine("WaitForGameOver");
		PlayerHealth.hitPoints = 100;
		AudioSource[] audioSources = FindObjectsOfType<AudioSource>();
		
		foreach (AudioSource audio in audioSources)
		{
			audio.mute = false;
		}
		Time.timeScale = 1;

		if(GameOverPanel.activeSelf)
		{
			PanelName = "GamePlayPanel";
		}
		togle = true;
	}

	/// <summary>
	/// WaitForSeconds uses scaled time; the Waiting state keeps time running, so the 4 seconds
	/// pass.
	/// </summary>
	IEnumerator WaitForLevelComplete()
	
	{
		yield return new WaitForSeconds(4f);
		
		PanelName = "LevelCompletPanel";
	}
	/// <summary>
	/// Once PanelName is GameOverPanel, Update sets timeScale to 0, so the next 1 second wait stays
	/// pending while time is frozen.
	/// </summary>
	IEnumerator WaitForGameOver()
	
	{
		yield return new WaitForSeconds(1.3f);
		
		PanelName = "GameOverPanel";
		yield return new WaitForSeconds(1f);
		AudioSource[] audioSources = FindObjectsOfType<AudioSource>();
		
		foreach (AudioSource audio in audioSources)
		{
			audio.mute = true;
		}
	}

}
