/*
 * Covers Splash, the main menu's panels and the Escape handling behind them, mostly by loading
 * MainMenu, calling MainManager's button handlers and pressing Escape. Effects are read from panel
 * active states, PlayerPrefs keys, Host.quit and the console lines written for ads, purchases and
 * opened pages.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Splash and the main menu, with the back-key chain they rest on.</summary>
public class MenuTests : GameTest
{
	[Fact]
	public void SplashGoesToMainMenuByItself()
	{
		// Main reads its commands from console input, so the show line is supplied up front; the
		// output must show Splash followed directly by MainMenu.
		Console.SetIn(new StringReader("show\n"));
		Program.Main();
		Assert.Contains("[scene Splash]\n[scene MainMenu]", console.ToString().Replace("\r", ""));
		Assert.Contains("Scene MainMenu", console.ToString());
	}

	[Fact]
	public void PrivacyConsentIsAskedUntilAccepted()
	{
		// On a first visit, with FirstTime unset, the consent panel covers the menu and nativePlay
		// is hidden. Accepting stores FirstTime 1, and after 2 seconds the header, footer and
		// buttons have settled at zero.
		MainManager menu = Load<MainManager>("MainMenu");
		Assert.True(menu.privacyPolicyPanel.activeSelf);
		Assert.False(menu.nativePlay.activeSelf);
		menu.OnPrivacyPolicyAccept();
		Wait(2);
		Assert.False(menu.privacyPolicyPanel.activeSelf);
		Assert.True(menu.nativePlay.activeSelf);
		Assert.Equal(1, Get("FirstTime"));
		AtZero(menu.header, menu.footer, menu.rateUs, menu.moreGame, menu.PrivacyBtn, menu.shine);

		// A later load skips the panel but still brings the header and shine to zero.
		menu = Load<MainManager>("MainMenu");
		Assert.False(menu.privacyPolicyPanel.activeSelf);
		Wait(2);
		AtZero(menu.header, menu.shine);
	}

	[Fact]
	public void PrivacyPolicyReopensAndEscapeClosesItWithoutSaving()
	{
		MainManager menu = Load<MainManager>("MainMenu");
		// Escape hides the reopened policy but leaves FirstTime at 0, so the next load asks again.
		menu.OnPrivacyPolicy();
		Back();
		Assert.False(menu.privacyPolicyPanel.activeSelf);
		Assert.True(menu.nativePlay.activeSelf);
		Assert.Equal(0, Get("FirstTime"));
		menu.OnPrivacyPolicyVisit();
		Assert.Contains("Application.OpenURL https://privacy.example/policy", console.ToString());
		Assert.True(Load<MainManager>("MainMenu").privacyPolicyPanel.activeSelf);
	}

	[Fact]
	public void PanelsOpenAndCloseAndEscapeClosesTheOpenOne()
	{
		// The main menu shows earnings with no space after the sign.
		Set("TotalEarning", 250);
		MainManager menu = Load<MainManager>("MainMenu");
		Assert.Equal("$250", menu.totalCoin.text);
		// With nothing open, Escape toggles the exit panel.
		Back();
		Assert.True(menu.exitpanel.activeSelf);
		Back();
		Assert.False(menu.exitpanel.activeSelf);
		menu.OnSetting();
		Back();
		Assert.False(menu.settingPanel.activeSelf);
		menu.OnShop();
		menu.OnFreeCashPanel();
		Back();
		Assert.False(menu.freeCashPanel.activeSelf);
		Assert.True(menu.shopPanel.activeSelf);
		Back();
		Assert.False(menu.shopPanel.activeSelf);
		menu.OnSetting();
		menu.OnSettingNo();
		menu.OnShop();
		menu.OnShopBack();
		menu.OnFreeCashPanel();
		menu.OnFreeCashBack();
		menu.OnShopBack();
		Assert.False(menu.settingPanel.activeSelf || menu.shopPanel.activeSelf || menu.freeCashPanel.activeSelf);
		menu.OnExit();
		menu.OnExitNo();
		Assert.False(menu.exitpanel.activeSelf);
		menu.OnExit();
		menu.OnExitYes();
		Assert.True(Host.quit);
	}

	[Fact]
	public void EscapeIsIgnoredWhileTwoPanelsAreFlagged()
	{
		// With settings and shop both open, Escape does nothing: neither closes, and the exit
		// panel stays hidden.
		MainManager menu = Load<MainManager>("MainMenu");
		menu.OnSetting();
		menu.OnShop();
		Back();
		Assert.True(menu.settingPanel.activeSelf && menu.shopPanel.activeSelf);
		Assert.False(menu.exitpanel.activeSelf);
	}

	[Fact]
	public void PlayAsksForTheAdAndLoadsTheGarage()
	{
		MainManager menu = Load<MainManager>("MainMenu");
		// Loading shows at once; the Garage and the logged ad request arrive on the next frame.
		menu.OnPlay();
		Assert.True(menu.loading.activeSelf);
		Frame();
		Assert.Equal("Garage", Scene);
		Assert.Contains("AdsLoader: MainMenuStart asked for", console.ToString());
	}

	[Fact]
	public void FreeCashVideoOfflineShowsTheNoticeOnlineAsksTheAd()
	{
		MainManager menu = Load<MainManager>("MainMenu");
		menu.OnWatchVideo();
		Assert.True(menu.noInternet.activeSelf);
		Wait(2.1f);
		Assert.False(menu.noInternet.activeSelf);
		// Carrier data counts as online too, and the ad request alone grants no cash.
		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		menu.OnWatchVideo();
		Assert.False(menu.noInternet.activeSelf);
		Assert.Contains("AdsLoader: FreeCash asked for", console.ToString());
		Assert.Equal(0, Get("TotalEarning"));
	}

	[Fact]
	public void PurchasesAnswerUnpaidAndGrantNothing()
	{
		// Both scenes send purchases to the same script, which logs each product as not bought and
		// changes no keys.
		Load<MainManager>("MainMenu").OnPurchase("cash_1000");
		Load<LevelSelection>("Garage").OnPurchase("all_vehicles");
		Assert.Contains("PurchasingScript: cash_1000 not bought", console.ToString());
		Assert.Contains("PurchasingScript: all_vehicles not bought", console.ToString());
		Assert.Equal(0, Get("TotalEarning"));
		Assert.Equal(0, Get("Vehicle2"));
	}

	[Fact]
	public void RateUsOpensTheStorePage()
	{
		// Each scene's rate button opens the store page once, so exactly two opens are logged.
		Load<MainManager>("MainMenu").OnRateUS();
		Load<GameOver>("Game Over").OnRateUS();
		Assert.Equal(2, console.ToString().Split("Application.OpenURL market://details?id=com.example.taxi").Length - 1);
	}
}
