/*
 * Tests the Inventory shop's WeaponSwitch. Shop sets the coins between loading MainMenu and
 * Inventory, then runs one frame. Each test then browses, buys, watches rewarded ads or leaves,
 * and checks the weapon objects, labels, stat bars, buttons and coins.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class ShopTests : GameTest
{
	WeaponSwitch Shop(int coins = 0)
	{
		Begin("MainMenu");
		// The coins are written after Begin clears the prefs and before Inventory loads, so the
		// shop's ScoreManager starts with them.
		PlayerPrefs.SetInt("HightScore", coins);
		Engine.Load("Inventory");
		Engine.Frame(1 / 60f);
		return Find<WeaponSwitch>();
	}

	[Fact]
	public void Browsing_shows_the_weapon_and_wraps_around_switching_after_045_seconds()
	{
		var shop = Shop();
		Assert.Equal("0", shop.priceText.text);
		Assert.Equal("Pistol", shop.nameText.text);
		Assert.Equal(new[] { 0.3f, 0.4f, 0.2f, 0.5f }, new[] { shop.damageSlider, shop.rangeSlider, shop.powerSlider, shop.ammoSlider }.Select(i => i.fillAmount));
		// Going back from the first weapon wraps to the last. The Pistol gets its Exit trigger and
		// the name label its objName clip at once, but the switch lands between 0.4 and 0.5 s,
		// that is between 24 and 30 frames.
		shop.preVehicle();
		Assert.Equal("Exit", Named("Pistol").GetComponent<Animator>().trigger);
		Assert.Equal("objName", shop.nameText.GetComponent<Animation>().played);
		Wait(0.4f);
		Assert.True(Named("Pistol").activeSelf);
		Wait(0.1f);
		Assert.Equal(new[] { false, false, true }, shop.weapon.Select(w => w.activeSelf));
		Assert.Equal("Rifle", shop.nameText.text);
		Assert.Equal("0.6", shop.ammoSlider.fillAmount.ToString(System.Globalization.CultureInfo.InvariantCulture));
		// Going forward from the last weapon wraps to the first.
		shop.nextVehicle();
		Wait(0.5f);
		Assert.Equal(new[] { true, false, false }, shop.weapon.Select(w => w.activeSelf));
	}

	[Fact]
	public void Buying_takes_the_price_with_enough_coins_and_shows_not_enough_otherwise()
	{
		// With 299 coins the free Pistol is owned. The Shotgun costs 300, so buying it shows
		// NotEnough and saves nothing; after AddScore(1) the purchase succeeds and leaves 0 coins.
		var shop = Shop(299);
		Assert.True(shop.playButton.activeSelf && shop.Unloced.activeSelf);
		Assert.False(shop.buy.activeSelf || shop.lockButton.activeSelf);
		shop.nextVehicle();
		Engine.Frame(1 / 60f);
		Assert.True(shop.buy.activeSelf && shop.lockButton.activeSelf);
		Assert.False(shop.playButton.activeSelf);
		shop.BuyObject();
		Assert.True(shop.NotEnough.activeSelf);
		Assert.False(PlayerPrefs.HasKey("currentWeapon1"));
		Assert.Equal(299, ScoreManager.Instance.score);
		ScoreManager.Instance.AddScore(1);
		shop.BuyObject();
		Engine.Frame(1 / 60f);
		Assert.False(shop.NotEnough.activeSelf);
		Assert.Equal(0, ScoreManager.Instance.score);
		Assert.True(shop.playButton.activeSelf && shop.Unloced.activeSelf);
		Assert.False(shop.buy.activeSelf);
	}

	[Fact]
	public void Shop_rewarded_ad_pays_only_when_a_unity_ad_finishes()
	{
		var shop = Shop();
		// Skipped, Failed and not-ready Unity ads pay nothing, and over the three calls one
		// AppLovin rewarded video is asked; only a Finished ad pays the 200.
		Advertisement.result = ShowResult.Skipped;
		shop.ShowRewardedAd();
		Advertisement.result = ShowResult.Failed;
		shop.ShowRewardedAd();
		Advertisement.ready = false;
		shop.ShowRewardedAd();
		Assert.Equal(0, ScoreManager.Instance.score);
		Assert.Equal(1, Logged("Ad asked: AppLovin rewarded video"));
		Advertisement.ready = true;
		Advertisement.result = ShowResult.Finished;
		shop.ShowRewardedAd();
		Assert.Equal(200, ScoreManager.Instance.score);
	}

	[Fact]
	public void Play_saves_the_weapon_and_loads_day_and_back_returns_to_the_menu()
	{
		var shop = Shop();
		// Play saves the browsed index, 1 for the Shotgun, as currentWeapon and loads Day. Back
		// shows the loading splash and asks an interstitial at once, and MainMenu follows a frame
		// later.
		shop.nextVehicle();
		shop.Play();
		Engine.Frame(1 / 60f);
		Assert.Equal(1, PlayerPrefs.GetInt("currentWeapon"));
		Assert.Equal("Day", Scene);
		shop = Shop();
		shop.back();
		Assert.True(shop.loadingSplash.activeSelf);
		Assert.Equal(1, Logged("Ad asked: AppLovin interstitial"));
		Engine.Frame(1 / 60f);
		Assert.Equal("MainMenu", Scene);
	}
}
