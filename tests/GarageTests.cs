/*
 * Drives the Garage scene through LevelSelection, VehicleSelection and CamLerp. Each test first
 * seeds PlayerPrefs with Set and then calls Load, so the components read those values on their
 * first frame. Calls are followed by Frame or Wait wherever the checked effect appears only after
 * an engine step or after time has passed. Results are read back from PlayerPrefs keys such as
 * UnlockedLevel, Level, Vehicle and TotalEarning, from the Host scene name and from the captured
 * console text.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The Garage's levels, vehicles, panels and camera, with their rules.</summary>
public class GarageTests : GameTest
{
	/// <summary>
	/// A level counts as marked when the first child of its second child is active; the tests use
	/// this to find the single highlighted level.
	/// </summary>
	static bool Marked(Transform level) { return level.GetChild(1).GetChild(0).gameObject.activeSelf; }
	/// <summary>
	/// Open needs both an interactable Button and an inactive third child, so a level with only one
	/// of the two still counts as closed.
	/// </summary>
	static bool Open(Transform level) { return level.GetComponent<Button>().interactable && !level.GetChild(2).gameObject.activeSelf; }

	[Fact]
	public void UnlockedLevelsOpenAndOnlyThoseArePlayed()
	{
		LevelSelection levels = Load<LevelSelection>("Garage");
		// Loading with empty prefs already leaves UnlockedLevel at 1, so the scene writes that key
		// itself.
		Assert.Equal(1, Get("UnlockedLevel"));

		Set("UnlockedLevel", 3);
		// Reloading applies the new value: with 3 unlocked, indices 0 to 2 are open, the rest are
		// closed, and only index 2, the last unlocked, is marked.
		levels = Load<LevelSelection>("Garage");
		Assert.All(levels.levelsHolder.Take(3), l => Assert.True(Open(l)));
		Assert.All(levels.levelsHolder.Skip(3), l => Assert.False(Open(l)));
		Assert.Equal(new[] { 2 }, Enumerable.Range(0, 10).Where(i => Marked(levels.levelsHolder[i])));

		// LoadLevel takes a 1-based number, so LoadLevel(2) moves the mark to index 1, stores
		// Level 2 and enables play while Vehicle stays 0.
		levels.LoadLevel(2);
		Assert.Equal(new[] { 1 }, Enumerable.Range(0, 10).Where(i => Marked(levels.levelsHolder[i])));
		Assert.Equal(2, Get("Level"));
		Assert.True(VehicleSelection.instance.playButton.GetComponent<Button>().interactable);
		Assert.Equal(0, Get("Vehicle"));

		// Level 5 lies beyond the 3 unlocked, so only the mark moves, to index 4, and Level stays
		// 2.
		levels.LoadLevel(5);
		Assert.True(Marked(levels.levelsHolder[4]));
		Assert.Equal(2, Get("Level"));
	}

	[Fact]
	public void BrowsingShowsOneVehicleAndItsLockState()
	{
		// Vehicle keys are numbered one above the carList index, so Vehicle3 unlocks index 2,
		// which is checked after the second RightFun.
		Set("TotalEarning", 70);
		Set("Vehicle3", 1);
		VehicleSelection cars = Load<VehicleSelection>("Garage");
		// The Garage formats earnings with a space after the sign, unlike the main menu.
		Assert.Equal("$ 70", cars.totalEarningTxt.text);
		Assert.False(cars.leftButton.interactable);
		Assert.True(cars.playButton.activeSelf && cars.owned.activeSelf);
		Assert.DoesNotContain(cars.car_Price, p => p.activeSelf);

		cars.RightFun();
		Frame();
		// Exactly one vehicle and its specs are active after each move; index 1 has no key, so it
		// shows the buy button, the lock image and its own price.
		Assert.Equal(new[] { 1 }, Enumerable.Range(0, 6).Where(i => cars.carList[i].activeSelf && cars.car_Specs[i].activeSelf));
		Assert.True(cars.buyBtn.gameObject.activeSelf && cars.vehicleLockImage.activeSelf && cars.car_Price[1].activeSelf);
		Assert.False(cars.playButton.activeSelf || cars.owned.activeSelf);
		Assert.True(cars.isLocked);

		cars.RightFun();
		Frame();
		Assert.False(cars.isLocked || cars.buyBtn.gameObject.activeSelf);
		// Three more moves reach index 5, the last of six, where the right button turns off; one
		// LeftFun then shows index 4 without a Frame.
		for (int i = 0; i < 3; i++)
			cars.RightFun();
		Frame();
		Assert.False(cars.rightButton.interactable);
		Assert.True(cars.leftButton.interactable);
		cars.LeftFun();
		Assert.Equal(new[] { 4 }, Enumerable.Range(0, 6).Where(i => cars.carList[i].activeSelf));
	}

	[Fact]
	public void SixthVehicleHasItsOwnLockState()
	{
		// Vehicle5 opens index 4, not index 5, so the sixth vehicle stays locked. Clearing
		// Vehicle5 before buying shows the purchase doesn't rest on it, and 6000 falling to 1000
		// puts its price at 5000.
		Set("TotalEarning", 6000);
		Set("Vehicle5", 1);
		VehicleSelection cars = Load<VehicleSelection>("Garage");
		for (int i = 0; i < 5; i++)
			cars.RightFun();
		Frame();
		Assert.True(cars.isLocked && cars.buyBtn.gameObject.activeSelf);
		Set("Vehicle5", 0);
		cars.UnlockVehicle();
		Frame();
		Assert.Equal(1, Get("Vehicle6"));
		Assert.Equal(1000, Get("TotalEarning"));
		Assert.False(cars.isLocked);
		Assert.True(cars.playButton.activeSelf);
	}

	[Fact]
	public void BuyingTakesThePriceOrShowsTheNotice()
	{
		// 1500 buys index 1 for 1000 and leaves 500; a second call on the same index then shows
		// the notice and takes nothing.
		Set("TotalEarning", 1500);
		VehicleSelection cars = Load<VehicleSelection>("Garage");
		cars.RightFun();
		cars.UnlockVehicle();
		Assert.Equal(500, Get("TotalEarning"));
		Assert.Equal(1, Get("Vehicle2"));
		Assert.False(cars.insuficientCash.activeSelf);

		cars.UnlockVehicle();
		Assert.True(cars.insuficientCash.activeSelf);
		Assert.Equal(500, Get("TotalEarning"));
		cars.OKFun();
		Assert.False(cars.insuficientCash.activeSelf);

		// Index 2 also fails with 500 left, and Escape closes the notice instead of leaving, so
		// the scene stays Garage.
		cars.RightFun();
		cars.UnlockVehicle();
		Assert.Equal(0, Get("Vehicle3"));
		Back();
		Assert.False(cars.insuficientCash.activeSelf);
		Assert.Equal("Garage", Scene);

		// This notice is still up after 39 seconds and gone by 40.1.
		cars.UnlockVehicle();
		Wait(39);
		Assert.True(cars.insuficientCash.activeSelf);
		Wait(1.1f);
		Assert.False(cars.insuficientCash.activeSelf);
	}

	[Fact]
	public void EscapeAfterASuccessfulPurchaseLeavesTheGarage()
	{
		// Exactly 1000 buys index 1 and leaves 0; with no notice open, Escape heads for MainMenu,
		// which arrives after the next Frame.
		Set("TotalEarning", 1000);
		VehicleSelection cars = Load<VehicleSelection>("Garage");
		cars.RightFun();
		cars.UnlockVehicle();
		Back();
		Frame();
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void PlayFromTheGarage()
	{
		// With unlock set, unlockedPanel shows on the first load only and is gone on the next one.
		Set("unlock", 1);
		VehicleSelection cars = Load<VehicleSelection>("Garage");
		LevelSelection levels = Find<LevelSelection>();
		Assert.True(cars.unlockedPanel.activeSelf);
		Assert.False(Load<VehicleSelection>("Garage").unlockedPanel.activeSelf);

		// The reload replaced the scene's objects, so both components are looked up again.
		cars = Find<VehicleSelection>();
		levels = Find<LevelSelection>();
		cars.RightFun();
		Frame();
		// Play on locked index 1 shows the notice, which is gone by 2.6 seconds, and leaves
		// Vehicle at 0; once Vehicle2 is set and a Frame has passed, Play stores 1.
		cars.Play();
		Assert.True(cars.insuficientCash.activeSelf);
		Wait(2.6f);
		Assert.False(cars.insuficientCash.activeSelf);
		Assert.Equal(0, Get("Vehicle"));

		Set("Vehicle2", 1);
		Frame();
		cars.Play();
		Assert.Equal(1, Get("Vehicle"));
		levels.LoadPlay();
		Frame();
		Assert.Equal("Game Play", Scene);
		Assert.Contains("AdsLoader: MainMenuStart asked for", console.ToString());

		Load<LevelSelection>("Garage").BackButton();
		Frame();
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void GarageEscapeClosesTheOpenPanelElseGoesToTheMenu()
	{
		LevelSelection levels = Load<LevelSelection>("Garage");
		// Escape closes the topmost panel first: free cash before shop, then shop.
		levels.OnSetting();
		Back();
		Assert.False(levels.settingPanel.activeSelf);
		levels.OnShop();
		levels.OnFreeCashPanel();
		Back();
		Assert.False(levels.freeCashPanel.activeSelf);
		Assert.True(levels.shopPanel.activeSelf);
		Back();
		Assert.False(levels.shopPanel.activeSelf);
		levels.OnSetting();
		levels.OnSettingNo();
		levels.OnShop();
		levels.OnFreeCashPanel();
		levels.OnFreeCashBack();
		levels.OnShopBack();
		Assert.Equal("Garage", Scene);
		// With every panel closed, Escape shows loading at once, and MainMenu arrives only after
		// the next Frame.
		Back();
		Assert.True(levels.loading.activeSelf);
		Frame();
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void GarageFreeCashVideoOfflineShowsTheNotice()
	{
		LevelSelection levels = Load<LevelSelection>("Garage");
		// With the default reachability the video is refused with noInternet, gone by 2.1 seconds;
		// a LAN connection lets the request reach the ad loader.
		levels.OnWatchVideo();
		Assert.True(levels.noInternet.activeSelf);
		Wait(2.1f);
		Assert.False(levels.noInternet.activeSelf);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		levels.OnWatchVideo();
		Assert.Contains("AdsLoader: FreeCash asked for", console.ToString());
	}

	[Fact]
	public void GarageCameraGlidesToItsPointAndHoldsAtTheEnds()
	{
		// Each OnNext moves the target 10 along x. Two more calls from 10 stop at 20, not 30, and
		// four OnPrevious calls stop at 0, with z held at -6.
		CamLerp cam = Load<CamLerp>("Garage");
		cam.OnNext();
		Wait(5.5f);
		Assert.Equal(10, cam.transform.position.x, 2);
		cam.OnNext();
		cam.OnNext();
		Wait(5.5f);
		Assert.Equal(20, cam.transform.position.x, 2);
		for (int i = 0; i < 4; i++)
			cam.OnPrevious();
		Wait(5.5f);
		Assert.Equal(0, cam.transform.position.x, 2);
		Assert.Equal(-6, cam.transform.position.z, 2);
	}
}
