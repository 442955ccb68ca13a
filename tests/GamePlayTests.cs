/*
 * Checks the driving level through its HoodScript, GameManager and helper scripts. Play stores the
 * level and loads "Game Play". Accept answers and then takes the call, returning the drawn parking
 * point. Wait advances scaled time so the timers, rings and message sequences can be checked at
 * chosen moments. Several checks bracket an event between two waits, such as 6.9 s and 7.1 s, to
 * pin down when it happens. The console output accumulates across loads, so log checks count lines
 * or look at the end of the output.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The driving level's set-up, calls, timers, passengers, pause and end.</summary>
public class GamePlayTests : GameTest
{
	/// <summary>
	/// Holds the HoodScript of the last loaded scene. Play must set it before Accept or Ringing is
	/// used, and each Play replaces it.
	/// </summary>
	HoodScript hood;

	HoodScript Play(int level = 1)
	{
		// Level is stored before loading so the scene sets up for it. The default is level 1.
		Set("Level", level);
		return hood = Load<HoodScript>("Game Play");
	}

	GameObject Accept()
	{
		// Answers (1) and then accepts (2). The point returned is the parking point at the index
		// the script drew into randomNum.
		hood.ReceiveCall(1);
		hood.ReceiveCall(2);
		return Find<GameManager>().parkingPoints[hood.randomNum];
	}

	/// <summary>
	/// Ringing needs all three at once: an interactable phone button, an active ring sound object,
	/// and an enabled BubbleFast on the button.
	/// </summary>
	bool Ringing { get { return hood.phoneButton.interactable && hood.phoneCallSource.activeSelf && hood.phoneButton.GetComponent<BubbleFast>().enabled; } }

	[Fact]
	public void TheChosenVehicleStandsAtTheLevelsSpawnAndSettingsApply()
	{
		Set("Vehicle", 2);
		Set("Sound", 1);
		Set("Graphics", 1);
		Application.platform = RuntimePlatform.Android;
		// Level 3 with vehicle 2, sound 1 and graphics 1 on Android gives these results. Only the
		// third of six vehicles is on, at x 200 and heading 60 degrees. No parking point is shown,
		// and the sound source is off while the music stays on. Shadows are off, and the mobile
		// controller is chosen.
		Play(3);
		GameManager game = Find<GameManager>();
		Assert.Equal(new[] { 2 }, Enumerable.Range(0, 6).Where(i => game.vehicles[i].activeSelf));
		Assert.Equal(200, game.Vehicle.transform.position.x, 3);
		Assert.Equal(60, game.Vehicle.transform.eulerAngles.y, 2);
		Assert.DoesNotContain(game.parkingPoints, p => p.activeSelf);
		CheckQualitySettingsOnGamePlay quality = Find<CheckQualitySettingsOnGamePlay>();
		Assert.False(quality.soundSource.GetComponent<AudioSource>().enabled);
		Assert.True(quality.musicSource.GetComponent<AudioSource>().enabled);
		Assert.Equal(LightShadows.None, quality.directionalLight.shadows);
		Assert.Equal(RCC_Settings.ControllerType.Mobile, RCC_Settings.Instance.controllerType);

		Set("Graphics", 0);
		Play();
		// Graphics 0 gives soft shadows.
		Assert.Equal(LightShadows.Soft, Find<CheckQualitySettingsOnGamePlay>().directionalLight.shadows);
	}

	[Fact]
	public void InfoMessagesTypeAndCycleFromTheSecond()
	{
		Play();
		UnityEngine.UI.Text info = hood.infomessages.GetComponent<UnityEngine.UI.Text>();
		// The first message is shown by 4.5 s and the second by 9 s.
		Wait(4.5f);
		Assert.Equal(hood.messages[0], info.text);
		Wait(4.5f);
		Assert.Equal(hood.messages[1], info.text);
		// Each decline (3) followed by 5.5 s moves to the next message. After index 3 the sequence
		// wraps to 1, not 0.
		foreach (int expected in new[] { 2, 3, 1 })
		{
			hood.ReceiveCall(3);
			Wait(5.5f);
			Assert.Equal(hood.messages[expected], info.text);
		}
	}

	[Fact]
	public void ThePhoneRingsAndIsAnsweredDeclinedOrAccepted()
	{
		Play();
		// The first ring starts between 6.9 s and 7.1 s.
		Wait(6.9f);
		Assert.False(Ringing);
		Wait(0.2f);
		Assert.True(Ringing);
		hood.ReceiveCall(1);
		Assert.False(Ringing || hood.phoneCallSource.activeSelf);
		Assert.True(hood.callYesButton.gameObject.activeSelf && hood.callNoButton.gameObject.activeSelf);
		// Declining (3) hides Yes, and the next ring starts between 9.9 s and 10.1 s later.
		hood.ReceiveCall(3);
		Assert.False(hood.callYesButton.gameObject.activeSelf);
		Wait(9.9f);
		Assert.False(Ringing);
		Wait(0.2f);
		Assert.True(Ringing);

		GameObject point = Accept();
		// Accepting sets the pick-up timer to 100 and shows the drawn point with its child 1. That
		// child becomes the controller's passenger.
		Assert.Equal(100, hood.mytime);
		Assert.True(point.activeSelf && point.transform.GetChild(1).gameObject.activeSelf);
		Assert.Same(point.transform.GetChild(1), PassengerControllerScript.instance.passenger);
		Assert.False(hood.callYesButton.interactable);
		// Yes stays disabled until both buttons hide, within 5.1 s, and is then enabled again.
		Wait(5.1f);
		Assert.False(hood.callYesButton.gameObject.activeSelf || hood.callNoButton.gameObject.activeSelf);
		Assert.True(hood.callYesButton.interactable);
	}

	[Fact]
	public void EveryAcceptedCallDrawsAPointNotYetUsed()
	{
		Play();
		GameManager game = Find<GameManager>();
		// Over thirty accepts in a row, childPassengers must hold no point twice, so each draw has
		// to pick an unused point.
		for (int call = 0; call < 30; call++)
		{
			Accept();
			Assert.Equal(game.childPassengers.Count, game.childPassengers.Distinct().Count());
		}
	}

	[Fact]
	public void APassengerNotPickedUpInTimeIsMissed()
	{
		Play();
		// Waiting 7.1 s brings the first ring before the call is accepted.
		Wait(7.1f);
		GameObject point = Accept();
		// At 95 of the 100 seconds, the pick-up timer is in its warning state: red, bubbling, and
		// ending in " sec to Pick".
		Wait(95);
		Assert.EndsWith(" sec to Pick", hood.timeText.text);
		Assert.Equal(Color.red, hood.timeText.color);
		Assert.True(hood.timeText.GetComponent<bubbleEffect>().enabled);
		// By 100.2 s the timer shows 00:00 sec in white, the bubble is off and the point is
		// hidden.
		Wait(5.2f);
		Assert.Equal("00:00 sec", hood.timeText.text);
		Assert.Equal(Color.white, hood.timeText.color);
		Assert.False(hood.timeText.GetComponent<bubbleEffect>().enabled || point.activeSelf);
		Wait(1.1f);
		AtZero(hood.passengermissed);
		Wait(2.2f);
		// 3.3 s after zero, the missed notice sits at x -2000. The next ring comes within 6.6 s
		// more.
		Assert.Equal(-2000, hood.passengermissed.transform.localPosition.x, 1);
		Assert.False(Ringing);
		Wait(6.6f);
		Assert.True(Ringing);
	}

	[Fact]
	public void APassengerNotDroppedInTimeIsLost()
	{
		Play();
		GameObject point = Accept();
		// Forces the picked-up state directly, with 12 s left to drop.
		hood.isCallDone = false;
		hood.picDone = true;
		hood.passengerTime = 12;
		Wait(1.5f);
		// 12 - 1.5 leaves 10.5 s, which is shown as whole seconds: 10.
		Assert.Equal("10 sec to Drop", hood.passengerDropTime.text);
		Assert.Equal(Color.red, hood.passengerDropTime.color);
		Assert.True(hood.passengerDropTime.GetComponent<bubbleEffect>().enabled);
		// At 12.1 s the timer reads 00:00, picDone is cleared, the bubble stops and the point is
		// hidden.
		Wait(10.6f);
		Assert.Equal("00:00 sec", hood.passengerDropTime.text);
		Assert.False(hood.picDone || point.activeSelf || hood.passengerDropTime.GetComponent<bubbleEffect>().enabled);
		Wait(1.1f);
		AtZero(hood.passengerlost);
		Wait(9);
		Assert.True(Ringing);
	}

	[Fact]
	public void ThePassengerWalksToTheDoorThenToTheDestination()
	{
		Play();
		GameObject point = Accept();
		Transform passenger = point.transform.GetChild(1);
		PassengerControllerScript walk = PassengerControllerScript.instance;
		// Distance from the passenger to the first active object with the given tag.
		float Distance(string tag) { return (GameObject.FindGameObjectWithTag(tag).transform.position - passenger.position).magnitude; }

		float before = Distance("Back Door");
		// Once the vehicle arrives, the passenger walks toward Back Door, ending more than 0.5
		// closer within 1 s, with the rigidbody not kinematic.
		walk.isVehicleArrive = true;
		Wait(1);
		Assert.True(Distance("Back Door") < before - 0.5f);
		Assert.False(passenger.GetComponent<Rigidbody>().isKinematic);
		// A trigger entered with the passenger's own name leaves it shown. Only the one with
		// BackDoor hides it and clears isVehicleArrive.
		Program.Run("call PassengerEntrance.OnTriggerEnter " + passenger.name);
		Assert.True(passenger.gameObject.activeSelf);
		Program.Run("call PassengerEntrance.OnTriggerEnter BackDoor");
		Assert.False(passenger.gameObject.activeSelf || walk.isVehicleArrive);

		// Parking brings the passenger back, walking toward Hardle. Within 5.5 s the point is
		// hidden, the flag is cleared, and the passenger is back at temporaryPosition x with the
		// rigidbody kinematic.
		walk.isvehicleParked = true;
		before = Distance("Hardle");
		Wait(1);
		Assert.True(passenger.gameObject.activeSelf);
		Assert.True(Distance("Hardle") < before - 0.5f);
		Wait(4.5f);
		Assert.False(point.activeSelf || walk.isvehicleParked);
		Assert.Equal(walk.temporaryPosition.x, passenger.localPosition.x, 3);
		Assert.True(passenger.GetComponent<Rigidbody>().isKinematic);

		// For a newly accepted point, 1 s with isvehicleParked set leaves the point shown and the
		// flag still set.
		GameObject next = Accept();
		walk.isvehicleParked = true;
		Wait(1);
		Assert.True(next.activeSelf && walk.isvehicleParked);
	}

	[Fact]
	public void PauseResumeMenuAndRestart()
	{
		Play();
		AudioSource music = Camera.main.GetComponent<AudioSource>();
		hood.pauseFunction();
		// Pausing sets the time scale to 0.001 rather than 0, mutes the music and logs the
		// pause-menu ad request.
		Assert.Equal(0.001f, Time.timeScale);
		Assert.True(hood.pauseMenu.activeSelf && music.mute);
		Assert.Contains("AdsLoader: PauseMenu asked for", console.ToString());
		hood.ResumeFun();
		Assert.Equal(1, Time.timeScale);
		Assert.False(hood.pauseMenu.activeSelf || music.mute);

		// With Sound at 1, Back closes the pause but the music stays muted.
		Set("Sound", 1);
		hood.pauseFunction();
		Back();
		Assert.False(hood.isPause || hood.pauseMenu.activeSelf);
		Assert.True(music.mute);

		hood.RestartFun();
		// Restart reloads between 1.9 s and 2.1 s, so the old HoodScript is still found at 1.9 s.
		Wait(1.9f);
		Assert.Same(hood, Find<HoodScript>());
		Wait(0.2f);
		Assert.Equal("Game Play", Scene);
		Assert.NotSame(hood, Find<HoodScript>());

		Find<HoodScript>().MenuFun();
		Frame();
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void EscapeInTheLevelOpensTheExitPanelAndYesLeaves()
	{
		Play();
		// Back opens the exit panel at time scale 0.001, and a second Back closes it at 1. No also
		// closes it, and Yes reaches Garage after a frame.
		Back();
		Assert.True(hood.exitpanel.activeSelf);
		Assert.Equal(0.001f, Time.timeScale);
		Back();
		Assert.False(hood.exitpanel.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Back();
		hood.No();
		Assert.False(hood.exitpanel.activeSelf);
		Back();
		hood.Yes();
		Frame();
		Assert.Equal("Garage", Scene);
	}

	[Fact]
	public void RadioCyclesAndButtonsPlayTheirSounds()
	{
		Play();
		AudioSource radio = Camera.main.GetComponent<AudioSource>();
		// Radio calls give clips 1, 2, 3 and then 0. The stub prints each clip's name, and
		// carriage returns are dropped so the check holds for either line ending.
		foreach (int clip in new[] { 1, 2, 3, 0 })
		{
			hood.Radio();
			Assert.Same(hood.clips[clip], radio.clip);
			Assert.EndsWith($"Main Camera plays radio {clip}\n", console.ToString().Replace("\r", ""));
		}
		hood.HornFun();
		hood.DollarFun();
		hood.ClickFun();
		// Horn, dollar and click each play on the object named source, in that order.
		Assert.EndsWith("source plays hornEffect\nsource plays dollarEffect\nsource plays buttonclick\n", console.ToString().Replace("\r", ""));
	}

	[Fact]
	public void FreeCashVideoAfterACrashOfflineShowsTheNotice()
	{
		// Before reachability is set, WatchAd shows the no-video notice and hides it within 2.1 s.
		// Once the network is reachable, WatchAd closes the free cash dialogue and logs the ad
		// request.
		Play();
		hood.WatchAd();
		Assert.True(hood.noVideo.activeSelf);
		Wait(2.1f);
		Assert.False(hood.noVideo.activeSelf);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		hood.freeCashDialogue.SetActive(true);
		hood.WatchAd();
		Assert.False(hood.freeCashDialogue.activeSelf);
		Assert.Contains("AdsLoader: FreeCash asked for", console.ToString());
	}

	[Fact]
	public void TheLevelEndsCompleteOrCrashed()
	{
		Set("Earning", 7);
		Play();
		// Loading the level turns the stored Earning of 7 into 100.
		Assert.Equal(100, Get("Earning"));
		hood.mytime = 42.5f;
		hood.endPosition = true;
		Frame();
		Assert.Equal("Game Over", Scene);
		Assert.Equal("LevelComplete", PlayerPrefs.GetString("GameOver"));
		// Time keeps whole seconds: 42.5 gives 42.
		Assert.Equal(42, Get("Time"));

		// WatchNotNow ends the level as a crash with Earning 0.
		Play().WatchNotNow();
		Frame();
		Assert.Equal("Game Over", Scene);
		Assert.Equal("Crash", PlayerPrefs.GetString("GameOver"));
		Assert.Equal(0, Get("Earning"));
	}

	[Fact]
	public void CameraShakesOncePerLoadAndPropsMove()
	{
		Play();
		CameraShakerOnGas gas = Find<CameraShakerOnGas>();
		// Press, frame, release and press again within one load: Shaker ends as 1 and only one
		// shake line is logged.
		gas.OnPointerDown(null);
		Frame();
		gas.OnPointerUp(null);
		gas.OnPointerDown(null);
		Wait(1);
		Assert.Equal(1, Get("Shaker"));
		Assert.Single(console.ToString().Split('\n'), l => l.StartsWith("CameraShaker shakes"));
		// A new load shakes again, so the console, which keeps both loads' output, holds two shake
		// lines.
		Play();
		Find<CameraShakerOnGas>().OnPointerDown(null);
		Frame();
		Assert.Equal(2, console.ToString().Split('\n').Count(l => l.StartsWith("CameraShaker shakes")));

		Wait(3);
		// After 3 s the minimap follower sits at (60, 1.5, 54) and the main camera at z -6.
		Transform minimap = Find<SmoothFollowCSharp>().transform, camera = Camera.main.transform;
		Assert.Equal(60, minimap.position.x, 2);
		Assert.Equal(54, minimap.position.z, 2);
		Assert.Equal(1.5f, minimap.position.y, 1);
		Assert.Equal(-6, camera.position.z, 1);
		Transform coin = Find<ObjectRotation>().transform, arrow = Find<AnimationScript>().transform;
		float spin = coin.eulerAngles.y, height = arrow.localPosition.y;
		Wait(1);
		// The coin turns 90 degrees in one second. Repeat folds the change across the 360 wrap,
		// for example 350 to 80 gives 90.
		Assert.Equal(90, Mathf.Repeat(coin.eulerAngles.y - spin, 360), 0);
		// The arrow's heights one second apart add up to 2.
		Assert.Equal(2 - height, arrow.localPosition.y, 1);
	}
}
