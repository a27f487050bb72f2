/*
 * Builds the scenes of the host and the tests. Each build delegate creates GameObjects with the
 * components and field values the game's scripts read. Add registers the delegates with Engine in
 * list order, so Splash is index 0, MainMenu 1, Inventory 2 and Day 3. Engine.Load clears the
 * previous scene's objects before it calls a build, then sends Awake and Start to what the build
 * made.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The build list, in the order Application.loadedLevel counts: each scene's objects, components
/// and the inspector values its scripts read.
/// </summary>
public static class Scenes
{
	public static void Add()
	{
		// Splash holds only the LoadSplash script, on an object of the same name.
		Engine.Scenes.Add(("Splash", () => Make<LoadSplash>("LoadSplash")));
		Engine.Scenes.Add(("MainMenu", MainMenu));
		Engine.Scenes.Add(("Inventory", Inventory));
		Engine.Scenes.Add(("Day", Day));
	}

	/// <summary>
	/// The object and its one component share the name, because AddComponent copies the
	/// GameObject's name onto the component.
	/// </summary>
	static T Make<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	static void Score()
	{
		// Used by MainMenu, Inventory and Day: the coins label sits on its own object, apart from
		// the ScoreManager that writes to it.
		Make<ScoreManager>("ScoreManager").scoreText = Make<Text>("CoinsText");
	}

	static GameObject[] Levels(string prefix, string suffix)
	{
		// Range(2, 4) yields 2, 3, 4 and 5, so Levels("AL", "Locked") makes AL2Locked to
		// AL5Locked, and index 0 of each array is level 2.
		return Enumerable.Range(2, 4).Select(n => new GameObject(prefix + n + suffix)).ToArray();
	}

	static void MainMenu()
	{
		var menu = Make<MenuManager>("MenuManager");
		menu.escape = new GameObject("ExitDialog");
		// The exit dialog starts hidden, while Settings and CheckConnection start active.
		menu.escape.SetActive(false);
		menu.setting = new GameObject("Settings");
		menu.chekConnection = new GameObject("CheckConnection");
		Score();
		// The menu music is already playing when the build ends, before any script's Awake runs.
		Make<AudioSource>("MenuMusic").Play();

		var ancient = Make<LockingManagementAncient>("AncientLevels");
		ancient.LevelsNo = Levels("AL", "");
		ancient.LevelLocked = Levels("AL", "Locked");
		ancient.LoadingSplash = new GameObject("AncientLoadingSplash");
		var day = Make<LockingManagementModren>("DayLevels");
		day.LevelsNo = Levels("MMLD", "");
		day.LevelLocked = Levels("MMLD", "Locked");
		day.LoadingSplash = new GameObject("DayLoadingSplash");
		var night = Make<LockingManagementModrenNight>("NightLevels");
		night.LevelsNo = Levels("MMLN", "");
		night.LevelLocked = Levels("MMLN", "Locked");
		night.LoadingSplash = new GameObject("NightLoadingSplash");
	}

	static void Inventory()
	{
		var shop = Make<WeaponSwitch>("WeaponSwitch");
		shop.gameObjectNames = new[] { "Pistol", "Shotgun", "Rifle" };
		// One object with an Animator per name, in the same order as the prices and stat arrays;
		// index 0, the Pistol, costs 0.
		shop.weapon = shop.gameObjectNames.Select(n => Make<Animator>(n).gameObject).ToArray();
		shop.prices = new[] { 0, 300, 1000 };
		// The stat values are the fill amounts the bars show: for the Pistol, damage 0.3, range
		// 0.4, power 0.2 and ammo 0.5.
		shop.damagesValues = new[] { 0.3f, 0.6f, 0.9f };
		shop.rangeValues = new[] { 0.4f, 0.3f, 0.8f };
		shop.powerValues = new[] { 0.2f, 0.7f, 0.8f };
		shop.ammoValues = new[] { 0.5f, 0.25f, 0.6f };
		shop.damageSlider = Make<Image>("DamageBar");
		shop.rangeSlider = Make<Image>("RangeBar");
		shop.powerSlider = Make<Image>("PowerBar");
		shop.ammoSlider = Make<Image>("AmmoBar");
		shop.priceText = Make<Text>("PriceText");
		shop.nameText = Make<Text>("NameText");
		// The name label gets an Animation so that the clip it was asked to play can be read back.
		shop.nameText.gameObject.AddComponent<Animation>();
		shop.ancientModeText = Make<Text>("AncientModeText");
		shop.onlyAncientMode = new GameObject("OnlyAncientMode");
		shop.playButton = new GameObject("PlayButton");
		shop.lockButton = new GameObject("LockButton");
		shop.buy = new GameObject("BuyButton");
		shop.Unloced = new GameObject("Unlocked");
		shop.NotEnough = new GameObject("NotEnough");
		// NotEnough and the loading splash start hidden; the shop shows them.
		shop.NotEnough.SetActive(false);
		shop.loadingSplash = new GameObject("LoadingSplash");
		shop.loadingSplash.SetActive(false);
		Score();
	}

	static void Day()
	{
		// The master shares its object with an AudioSource, so GetComponent<AudioSource> on the
		// master finds it; unlike MenuMusic, it is not started here.
		var master = Make<AudioSource>("GameMaster").gameObject.AddComponent<GameMaster>();
		master.GamePlayPanel = new GameObject("GamePlayPanel");
		master.PausePanel = new GameObject("PausePanel");
		master.GameOverPanel = new GameObject("GameOverPanel");
		master.LevelCompletPanel = new GameObject("LevelCompletPanel");
		master.Instructions = new GameObject("Instructions");
		master.LoadingSplash = new GameObject("LoadingSplash");
		master.zombiekilledText = Make<Text>("ZombieKilledText");
		master.TimerTex = Make<Text>("TimerText");
		master.HealthText = Make<Text>("HealthText");
		master.healthimage = Make<Image>("HealthBar");
		master.textAnim = Make<Animation>("KillTextAnimation");
		// The kill text's sound is a second component on the animation's object.
		master.textAnim.gameObject.AddComponent<AudioSource>();
		// 120 seconds: after 5.5 seconds the timer reads 114.5 s, which the tests see as 01:54.
		master.TimeLeft = 120;
		// The Player object carries FPSPlayer, whose hitPoints (100 at start) the master reads as
		// health.
		master.PlayerHealth = Make<FPSPlayer>("Player");
		Score();
	}
}
