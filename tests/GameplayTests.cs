/*
 * Tests the Day scene's GameMaster. Each test reaches Day through MainMenu, so that the MusicOn
 * pref can be set between the two loads. The tests then drive the master's handlers and frames and
 * check the panels, texts, Time.timeScale, audio and the ad requests that the ad stubs log. A test
 * steers the Unity ad outcome through Advertisement.ready and result, which Begin resets to ready
 * and Finished.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class GameplayTests : GameTest
{
	const string Ad = "Ad asked: Unity or AppLovin interstitial";

	/// <summary>
	/// Begin clears the prefs, so the music pref must be set after it, and before Day loads,
	/// because the master's audio state is settled during that load.
	/// </summary>
	GameMaster Level(string musicOn = "True")
	{
		Begin("MainMenu");
		PlayerPrefs.SetString("MusicOn", musicOn);
		Engine.Load("Day");
		return Find<GameMaster>();
	}

	/// <summary>
	/// True when no AudioSource on an active object is unmuted, and also when there are none.
	/// </summary>
	static bool AllMuted()
	{
		foreach (var audio in Object.FindObjectsOfType<AudioSource>())
			if (!audio.mute)
				return false;
		return true;
	}

	/// <summary>
	/// With 1 hit point, the gameplay panel is still up after 72 frames (1.2 s), and the game-over
	/// panel is up after 12 more (1.4 s); these asserts pin that window.
	/// </summary>
	GameMaster GameOver()
	{
		var master = Level();
		master.PlayerHealth.hitPoints = 1;
		Wait(1.2f);
		Assert.True(master.GamePlayPanel.activeSelf);
		Wait(0.2f);
		Assert.True(master.GameOverPanel.activeSelf);
		return master;
	}

	[Fact]
	public void Hud_plays_music_asks_the_banner_and_follows_health_timer_and_kills()
	{
		Assert.False(Level("False").GetComponent<AudioSource>().isPlaying);
		var master = Level();
		Assert.True(master.GetComponent<AudioSource>().isPlaying);
		// The log spans both Level calls, so two runs of MainMenu then Day give two banner
		// requests.
		Assert.Equal(2, Logged("Ad asked: AppLovin top banner"));
		master.PlayerHealth.hitPoints = 74.6f;
		PlayerPrefs.SetInt("ZombieKilled", 4);
		// 5.5 s is 330 frames. The timer goes from 120 to 114.5 and reads 01:54, health 74.6 fills
		// the bar to 0.746 and reads 74, and the kill count comes from the ZombieKilled pref.
		Wait(5.5f);
		Assert.Equal(0.746f, master.healthimage.fillAmount, 4);
		Assert.Equal("74", master.HealthText.text);
		Assert.Equal("01:54", master.TimerTex.text);
		Assert.Equal("4", master.zombiekilledText.text);
	}

	[Fact]
	public void Killing_a_zombie_pays_70_counts_it_and_plays_the_text_animation()
	{
		var master = Level();
		master.Hitzombie();
		// Each kill pays 70, so two kills make 140, and each adds one to the ZombieKilled pref.
		Engine.Frame(1 / 60f);
		master.Hitzombie();
		Assert.Equal(140, ScoreManager.Instance.score);
		Assert.Equal(2, PlayerPrefs.GetInt("ZombieKilled"));
		Assert.Equal("default", master.textAnim.played);
		Assert.True(master.textAnim.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void Instructions_settings_and_pause_stop_and_start_time_and_audio()
	{
		var master = Level();
		master.ClickHereToContinue();
		Assert.False(master.Instructions.activeSelf);
		master.SettingClicked();
		Assert.Equal(0, Time.timeScale);
		Assert.True(AllMuted());
		master.SettingBackClicked();
		Assert.Equal(1, Time.timeScale);
		Assert.False(master.GetComponent<AudioSource>().mute);
		master.PausedHere();
		// The pause panel, the stopped time and the muting are checked only after a frame, and
		// pausing asks for one interstitial.
		Engine.Frame(1 / 60f);
		Assert.True(master.PausePanel.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.True(AllMuted());
		Assert.Equal(1, Logged(Ad));
		master.Resume();
		Engine.Frame(1 / 60f);
		Assert.True(master.GamePlayPanel.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.False(master.GetComponent<AudioSource>().mute);
		// Continue brings the time scale back to 1 even when something outside the master's
		// handlers set it to 0.
		Time.timeScale = 0;
		master.Continue();
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Low_health_shows_game_over_after_13_seconds_stopping_time_and_muting_once()
	{
		var master = GameOver();
		// Two seconds into game over, time is stopped, the master's volume is 0, every source is
		// muted and only one interstitial was asked, not one per frame.
		Wait(2);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, master.GetComponent<AudioSource>().volume);
		Assert.Equal(1, Logged(Ad));
		Assert.True(AllMuted());
		// Resume does not leave game over: the game-over panel stays up.
		master.Resume();
		Engine.Frame(1 / 60f);
		Assert.True(master.GameOverPanel.activeSelf);
	}

	[Fact]
	public void Revive_needs_a_finished_ad_and_play_stays_on()
	{
		var master = GameOver();
		// An ad that is not ready and an ad that is Skipped both leave the player at 1 hit point
		// with game over shown. Only Finished refills health to 100 and restores time and music,
		// and the gameplay panel is back within 3 seconds.
		Advertisement.ready = false;
		master.ShowRewardedAd();
		Advertisement.ready = true;
		Advertisement.result = ShowResult.Skipped;
		master.ShowRewardedAd();
		Wait(1);
		Assert.True(master.GameOverPanel.activeSelf);
		Assert.Equal(1, master.PlayerHealth.hitPoints);
		Advertisement.result = ShowResult.Finished;
		master.ShowRewardedAd();
		Assert.Equal(100, master.PlayerHealth.hitPoints);
		Assert.Equal(1, Time.timeScale);
		Assert.False(master.GetComponent<AudioSource>().mute);
		Wait(3);
		Assert.True(master.GamePlayPanel.activeSelf);
	}

	[Fact]
	public void Timer_running_out_completes_the_level_and_unlocks_the_next_of_the_saved_mode()
	{
		var master = Level();
		// With mode Day and level number 2, the level end unlocks MMLD3, the next Day level.
		// TimeLeft 1 runs out within the 66 frames of Wait(1.1).
		PlayerPrefs.SetString("mode", "Day");
		LockingManagementModren.LevelNumberMMD = 2;
		master.TimeLeft = 1;
		Wait(1.1f);
		Assert.True(master.LevelCompletPanel.activeSelf);
		Assert.False(master.GamePlayPanel.activeSelf);
		Assert.Equal("00:00", master.TimerTex.text);
		Assert.Equal(1, PlayerPrefs.GetInt("MMLD3"));
		// Time keeps running at level end until, about 4 s later, an interstitial is asked and
		// time stops with all audio muted. Next then loads MainMenu and asks another interstitial.
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, Logged(Ad));
		Wait(4);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, Logged(Ad));
		Assert.True(AllMuted());
		master.Next();
		Engine.Frame(1 / 60f);
		Assert.Equal("MainMenu", Scene);
		Assert.Equal(1, Logged("Ad asked: AppLovin interstitial"));
	}

	[Fact]
	public void Level_end_unlocks_by_the_saved_mode_only()
	{
		// With every level number at 3, each saved mode writes only its own level-4 key, and an
		// empty mode writes none of them.
		foreach (var (mode, unlocked) in new[] { ("ancient", "AL4"), ("Night", "MMLN4"), ("", "") })
		{
			var master = Level();
			PlayerPrefs.SetString("mode", mode);
			LockingManagementAncient.LevelNumberAncient = 3;
			LockingManagementModren.LevelNumberMMD = 3;
			LockingManagementModrenNight.LevelNumberMMN = 3;
			master.TimeLeft = 0.01f;
			Wait(0.1f);
			foreach (var key in new[] { "AL4", "MMLD4", "MMLN4" })
				Assert.Equal(key == unlocked, PlayerPrefs.HasKey(key));
		}
	}

	[Fact]
	public void Restart_reloads_day_and_menu_back_and_gun_leave_after_an_interstitial()
	{
		var master = Level();
		// Restart reloads Day and sets the time scale back to 1. The old master then equals null,
		// because Load marks the previous scene's objects destroyed.
		Time.timeScale = 0;
		master.Restart();
		Engine.Frame(1 / 60f);
		Assert.True(master == null);
		Assert.Equal("Day", Scene);
		Assert.Equal(1, Time.timeScale);
		// MenuBack leads to MainMenu and OnGun to Inventory, and the two together log two
		// interstitials.
		Find<GameMaster>().MenuBack();
		Engine.Frame(1 / 60f);
		Assert.Equal("MainMenu", Scene);
		Engine.Load("Day");
		Find<GameMaster>().OnGun();
		Engine.Frame(1 / 60f);
		Assert.Equal("Inventory", Scene);
		Assert.Equal(2, Logged("Ad asked: AppLovin interstitial"));
	}
}
