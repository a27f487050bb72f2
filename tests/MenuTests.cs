/*
 * Tests the Splash and MainMenu scripts, the level selects and the shared ScoreManager. Each test
 * loads a scene afresh with Begin, then sets prefs, holds keys or calls handlers, and runs frames.
 * It checks the scene loaded, the objects shown, the audio, the coins, and the lines the stubs log
 * for ads and opened pages.
 */
using ControlFreak2;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MenuTests : GameTest
{
	const string Interstitial = "Ad asked: AppLovin interstitial";

	/// <summary>
	/// Escape is held for exactly one frame, so an Update that polls CF2Input.GetKey sees it once;
	/// Clear also drops any other held key.
	/// </summary>
	static void HoldEscape()
	{
		CF2Input.held.Add(KeyCode.Escape);
		Engine.Frame(1 / 60f);
		CF2Input.held.Clear();
	}

	[Fact]
	public void Splash_asks_banner_and_interstitial_and_loads_main_menu_after_one_second()
	{
		Begin("Splash");
		// At 0.9 s the scene is still Splash and no interstitial was asked; by 1.1 s MainMenu is
		// loaded, with one banner and one interstitial asked.
		Wait(0.9f);
		Assert.Equal("Splash", Scene);
		Assert.Equal(0, Logged(Interstitial));
		Wait(0.2f);
		Assert.Equal("MainMenu", Scene);
		Assert.Equal(1, Logged("Ad asked: AppLovin top banner"));
		Assert.Equal(1, Logged(Interstitial));
	}

	[Fact]
	public void Exit_dialog_shows_on_escape_and_no_unmutes_and_yes_quits()
	{
		Begin("MainMenu");
		// SoundOn and MusicOn are both True, which is the case in which Escape mutes the menu
		// music and No unmutes it.
		PlayerPrefs.SetString("SoundOn", "True");
		PlayerPrefs.SetString("MusicOn", "True");
		HoldEscape();
		var menu = Find<MenuManager>();
		Assert.True(menu.escape.activeSelf);
		Assert.False(menu.setting.activeSelf);
		Assert.True(Named("MenuMusic").GetComponent<AudioSource>().mute);
		menu.No();
		Assert.False(Named("MenuMusic").GetComponent<AudioSource>().mute);
		Assert.Equal(1, Logged(Interstitial));
		menu.yes();
		Assert.True(Engine.quit);
	}

	[Fact]
	public void Exit_dialog_leaves_audio_alone_unless_sound_and_music_are_both_on()
	{
		Begin("MainMenu");
		// With music off, Escape still opens the dialog but leaves the music unmuted, and a mute
		// set by hand survives No.
		PlayerPrefs.SetString("SoundOn", "True");
		PlayerPrefs.SetString("MusicOn", "False");
		HoldEscape();
		var music = Named("MenuMusic").GetComponent<AudioSource>();
		Assert.True(Find<MenuManager>().escape.activeSelf);
		Assert.False(music.mute);
		music.mute = true;
		Find<MenuManager>().No();
		Assert.True(music.mute);
	}

	[Fact]
	public void Rate_us_and_more_games_open_store_pages_in_menu_shop_and_level()
	{
		Begin("MainMenu");
		Find<MenuManager>().Rateus();
		Find<MenuManager>().MoreGames();
		Engine.Load("Inventory");
		Find<WeaponSwitch>().Rateus();
		Find<WeaponSwitch>().MoreGames();
		Engine.Load("Day");
		Find<GameMaster>().RateUS();
		// The menu and the shop each open the same two store pages, so each is counted twice; the
		// level's RateUS opens a third page once.
		Assert.Equal(2, Logged("OpenURL https://play.google.com/store/apps/details?id=com.briritor.zombie.halloween.shooting"));
		Assert.Equal(2, Logged("OpenURL https://play.google.com/store/apps/developer?id=briritor"));
		Assert.Equal(1, Logged("OpenURL https://play.google.com/store/apps/details?id=com.example.zombieshooter"));
	}

	[Fact]
	public void Finished_rewarded_ad_in_menu_pays_200_coins()
	{
		Begin("MainMenu");
		// After Begin the Advertisement stub is ready and plays to Finished, so the ad pays at
		// once, and the coins are saved under HightScore.
		Find<MenuManager>().ShowRewardedAd();
		Assert.Equal(200, Find<ScoreManager>().score);
		Assert.Equal(200, PlayerPrefs.GetInt("HightScore"));
	}

	[Fact]
	public void Coins_show_are_saved_and_are_there_in_the_next_scene()
	{
		Begin("Day");
		// One kill gives 70 and MinusScore(20) leaves 50. AddScore and MinusScore update the label
		// at once, but a direct change to score shows only after a frame; the 150 carries into
		// Inventory.
		Find<GameMaster>().Hitzombie();
		ScoreManager.Instance.MinusScore(20);
		Assert.Equal("50", Find<ScoreManager>().scoreText.text);
		ScoreManager.Instance.score += 100;
		Engine.Frame(1 / 60f);
		Assert.Equal("150", Find<ScoreManager>().scoreText.text);
		Find<GameMaster>().OnGun();
		Engine.Frame(1 / 60f);
		Assert.Equal("Inventory", Scene);
		Assert.Equal(150, ScoreManager.Instance.score);
		ScoreManager.Instance.AddScore(1);
		Assert.Equal("151", Find<ScoreManager>().scoreText.text);
		Assert.Equal(151, PlayerPrefs.GetInt("HightScore"));
	}

	[Fact]
	public void Level_select_shows_saved_unlocks_and_keeps_the_chosen_level_and_scene()
	{
		Begin("MainMenu");
		// AL2 = 1 shows level 2 and hides its lock after a frame, while level 3 stays locked.
		// LoadLevel1 then keeps the level number and the mode and shows the splash, and LoadScene
		// saves the scene and loads Inventory.
		PlayerPrefs.SetInt("AL2", 1);
		Engine.Frame(1 / 60f);
		Assert.True(Named("AL2").activeSelf);
		Assert.False(Named("AL2Locked").activeSelf);
		Assert.False(Named("AL3").activeSelf);
		Assert.True(Named("AL3Locked").activeSelf);
		var ancient = Find<LockingManagementAncient>();
		ancient.LoadLevel1(3);
		Assert.Equal(3, LockingManagementAncient.LevelNumberAncient);
		Assert.Equal("ancient", PlayerPrefs.GetString("mode"));
		Assert.True(ancient.LoadingSplash.activeSelf);
		ancient.LoadScene("Ancient");
		Engine.Frame(1 / 60f);
		Assert.Equal("Ancient", PlayerPrefs.GetString("scene"));
		Assert.Equal("Inventory", Scene);
	}

	[Fact]
	public void Day_and_night_level_selects_read_their_own_prefix_and_save_their_own_mode()
	{
		Begin("MainMenu");
		// Each select reads only its own prefix: MMLD4 unlocks day level 4 and MMLN5 night level
		// 5, with night 4 and ancient 4 still locked. The last LoadLevel1 decides the saved mode.
		PlayerPrefs.SetInt("MMLD4", 1);
		PlayerPrefs.SetInt("MMLN5", 1);
		Engine.Frame(1 / 60f);
		Assert.True(Named("MMLD4").activeSelf);
		Assert.True(Named("MMLN4Locked").activeSelf);
		Assert.True(Named("MMLN5").activeSelf);
		Assert.True(Named("AL4Locked").activeSelf);
		Find<LockingManagementModren>().LoadLevel1(4);
		Assert.Equal(4, LockingManagementModren.LevelNumberMMD);
		Assert.Equal("Day", PlayerPrefs.GetString("mode"));
		Find<LockingManagementModrenNight>().LoadLevel1(5);
		Assert.Equal(5, LockingManagementModrenNight.LevelNumberMMN);
		Assert.Equal("Night", PlayerPrefs.GetString("mode"));
		Assert.True(Find<LockingManagementModrenNight>().LoadingSplash.activeSelf);
	}

	[Fact]
	public void Menu_loads_the_shop()
	{
		Begin("MainMenu");
		// The load is carried out at the end of the next frame, so Engine.Frame must run before
		// Scene is checked.
		Find<MenuManager>().LoadInventory();
		Engine.Frame(1 / 60f);
		Assert.Equal("Inventory", Scene);
	}
}
