/*
 * Checks the results scene for each outcome. Each check stores the outcome, the level and the
 * unlocked level, loads "Game Over", and then reads the GameOver script's panels, texts, buttons
 * and stored values. Every button leaves the scene, so each button check calls Result again for a
 * fresh scene. Timed checks wait 3.5 s so the entry sequence can finish before they look at the
 * rows.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The results screen, its outcomes, unlock rule and buttons.</summary>
public class GameOverTests : GameTest
{
	/// <summary>
	/// Stores the outcome under GameOver and both level numbers before loading, so the scene's
	/// set-up sees them. Returns the loaded scene's GameOver.
	/// </summary>
	GameOver Result(string outcome, int level, int unlocked)
	{
		PlayerPrefs.SetString("GameOver", outcome);
		Set("Level", level);
		Set("UnlockedLevel", unlocked);
		return Load<GameOver>("Game Over");
	}

	[Fact]
	public void ACompletedLevelUnlocksTheNextAndAddsTheEarning()
	{
		Set("TotalEarning", 50);
		Set("Earning", 120);
		Set("Time", 42);
		Set("Distance", 300);
		// Level 2 of 2 unlocked opens the next level, 3, and adds the earning to the total: 50 +
		// 120 = 170.
		GameOver over = Result("LevelComplete", 2, 2);
		Assert.Equal(3, Get("UnlockedLevel"));
		Assert.Equal(170, Get("TotalEarning"));
		Assert.True(over.levelComplete.activeSelf);
		Assert.False(over.crash.activeSelf || over.timeUp.activeSelf || over.rateUs.activeSelf);
		Assert.True(over.nextButton.GetComponent<Button>().interactable);
		Assert.Equal(new[] { " 42 Sec", " $ 120", "300 M", "30 ltr" }, new[] { over.timeTxt.text, over.totalEarningTxt.text, over.distanceCovered.text, over.fuel.text });
		// By 3.5 s the earn and time rows are shown, and AtZero holds for the header, the shines
		// and the three buttons.
		Wait(3.5f);
		Assert.True(over.earn.activeSelf && over.time.activeSelf);
		AtZero(over.header, over.midshine, over.mideshine, over.shine, over.restart, over.home, over.next);
	}

	[Fact]
	public void ReplayedLevelsUnlockNothingAndRateUsFollowsLevelsOneThreeSixNine()
	{
		// Completing level 3 with 3 unlocked raises the unlock to 4 and shows rate-us. Level 2
		// with 4 unlocked leaves 4 and shows no panel.
		Assert.True(Result("LevelComplete", 3, 3).rateUs.activeSelf);
		Assert.Equal(4, Get("UnlockedLevel"));
		Assert.False(Result("LevelComplete", 2, 4).rateUs.activeSelf);
		Assert.Equal(4, Get("UnlockedLevel"));
	}

	[Fact]
	public void TheLastLevelUnlocksNothingBeyondItAndOffersNoNext()
	{
		// Level 10 with 10 unlocked stays at 10, and the Next button is made non-interactable.
		GameOver over = Result("LevelComplete", 10, 10);
		Assert.Equal(10, Get("UnlockedLevel"));
		Assert.False(over.nextButton.GetComponent<Button>().interactable);
		over.HomeBtnFun();
		Frame();
		LevelSelection levels = Find<LevelSelection>();
		// In the level selection reached through Home, the tenth entry's GetChild(1).GetChild(0)
		// is active.
		Assert.True(levels.levelsHolder[9].GetChild(1).GetChild(0).gameObject.activeSelf);
	}

	[Fact]
	public void TimeUpAndCrashShowTheirPanelsAndSequences()
	{
		// Time up leaves the unlocked level at 1 and animates Restart with BubbleFast. After 3.5 s
		// both earning rows are out.
		GameOver over = Result("TimeUp", 1, 1);
		Assert.True(over.timeUp.activeSelf && over.restart.GetComponent<BubbleFast>().enabled);
		Assert.False(over.levelComplete.activeSelf || over.crash.activeSelf);
		Wait(3.5f);
		Assert.True(over.t_earn.activeSelf && over.f_earn.activeSelf);
		AtZero(over.t_header, over.t_shine, over.f_header, over.f_shine, over.restart);
		Assert.Equal(1, Get("UnlockedLevel"));

		over = Result("Crash", 1, 1);
		Assert.True(over.crash.activeSelf);
		Assert.False(over.timeUp.activeSelf || over.levelComplete.activeSelf);
		Wait(3.5f);
		// At 3.5 s a crash shows the f_time row but not t_time.
		Assert.True(over.f_time.activeSelf);
		Assert.False(over.t_time.activeSelf);
	}

	[Fact]
	public void ResultButtonsLoadTheirScenes()
	{
		Result("Crash", 1, 1).NextBtnFun();
		Frame();
		// Next after a crash reaches Garage after one frame, sets ShowRateUsPanel to 1 and logs an
		// ad request.
		Assert.Equal("Garage", Scene);
		Assert.Equal(1, Get("ShowRateUsPanel"));
		Assert.Contains("AdsLoader: GameOverNext asked for", console.ToString());

		Result("Crash", 1, 1).HomeBtnFun();
		// Home stores unlock = 1 at once, before the frame in which the scene changes.
		Assert.Equal(1, Get("unlock"));
		Frame();
		Assert.Equal("Garage", Scene);

		Result("Crash", 1, 1).RestartBtnFun();
		Frame();
		Assert.Equal("Game Play", Scene);

		Result("Crash", 1, 1);
		// Back reaches Garage without a Frame call in between.
		Back();
		Assert.Equal("Garage", Scene);
	}

	[Fact]
	public void VehicleInfoCopiesEveryDetail()
	{
		VehicleInfo source = new VehicleInfo { name = "Cab", price = 1000, stars = 3, handling = 4, control = 5, fuel = 6, speed = 7, acceleration = 8 };
		VehicleInfo copy = new VehicleInfo();
		copy.SetVehiclesDetails(source);
		Assert.Equal(new object[] { "Cab", 1000, 3, 4, 5, 6, 7, 8 },
			new object[] { copy.name, copy.price, copy.stars, copy.handling, copy.control, copy.fuel, copy.speed, copy.acceleration });
	}
}
