using System;
using System.Linq;
using System.Reflection;
using EZCameraShake;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's five scenes in build order, each built with the objects, children, tags and
/// components that its scripts' fields and look-ups need. Objects are named after the fields; art
/// is left out and a sound clip is only a name.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// The position in this list is the build index, because SceneManager.LoadScene(int) reads
		// Host.scenes by position; for example, LoadScene(2) loads Garage.
		Host.RegisterScenes(
			("Splash", () => Add<Splash>("Splash")),
			("MainMenu", MainMenu),
			("Garage", Garage),
			("Game Play", GamePlay),
			("Game Over", GameOverScene));
	}

	static void MainMenu()
	{
		// Fill has to come first: until it runs, these fields are null, and the calls below would
		// throw on them.
		MainManager menu = Fill(Add<MainManager>("MainManager"));
		Hide(menu.noInternet, menu.settingPanel, menu.exitpanel, menu.shopPanel, menu.freeCashPanel, menu.loading);
		WithBox(menu.exitpanel, menu.settingPanel, menu.freeCashPanel);
		Offset(menu.header, menu.footer, menu.rateUs, menu.moreGame, menu.PrivacyBtn, menu.shine);
	}

	static void Garage()
	{
		LevelSelection levels = Fill(Add<LevelSelection>("LevelSelection"));
		Hide(levels.loading, levels.shopPanel, levels.freeCashPanel, levels.noInternet, levels.settingPanel);
		WithBox(levels.freeCashPanel, levels.settingPanel);
		// Each level gets its children in the order bubble, selection, lock, so their child
		// indices are 0, 1 and 2; only the marker under selection is hidden.
		levels.levelsHolder = new Transform[10];
		for (int i = 0; i < 10; i++)
		{
			GameObject level = Ui("level " + (i + 1), null, typeof(Button));
			level.GetComponent<Button>().interactable = false;
			Ui("bubble", level, typeof(BubbleFast)).GetComponent<BubbleFast>().enabled = false;
			Hide(Ui("marker", Ui("selection", level)));
			Ui("lock", level);
			levels.levelsHolder[i] = level.transform;
		}

		VehicleSelection vehicles = Fill(Add<VehicleSelection>("VehicleSelection"));
		// Fill made playButton as a bare UI object, so the Button and its pulse are added here.
		vehicles.playButton.AddComponent<Button>();
		vehicles.playButton.AddComponent<BubbleFast>().enabled = false;
		Hide(vehicles.insuficientCash, vehicles.unlockedPanel);
		// Each call makes six inactive objects named from 1, such as "car 1" to "car 6", one per
		// vehicle.
		vehicles.carList = Hidden("car", 6);
		vehicles.car_Specs = Hidden("specs", 6);
		vehicles.car_Price = Hidden("price", 6);
		// There is one price for each of the six cars; the first car costs nothing.
		vehicles.vehiclesPrices = new[] { 0, 1000, 2000, 3000, 4000, 5000 };

		CamLerp cam = Add<CamLerp>("Main Camera");
		cam.tag = "MainCamera";
		// The three camera points sit 10 apart along x, at (0, 2, -6), (10, 2, -6) and (20, 2,
		// -6).
		cam.parent = new GameObject("camera points").transform;
		for (int i = 0; i < 3; i++)
			Place(new GameObject("point " + (i + 1)), cam.parent, new Vector3(i * 10, 2, -6), 0);
	}

	static void GamePlay()
	{
		GameManager game = Add<GameManager>("GameManager");
		// The six vehicles start inactive; each one is tagged Player and has a BackDoor child
		// tagged "Back Door".
		game.vehicles = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			GameObject vehicle = new GameObject("vehicle " + (i + 1)) { tag = "Player" };
			Place(new GameObject("BackDoor", typeof(Collider)) { tag = "Back Door" }, vehicle.transform, new Vector3(-1, 0, -1), 0);
			vehicle.SetActive(false);
			game.vehicles[i] = vehicle;
		}
		game.spawnPoint = new GameObject("spawnPoint");
		// The spawn points are 100 apart and each is turned 30 degrees more than the last; spawn 4
		// is at (300, 0, 0), turned 90.
		for (int i = 0; i < 10; i++)
			Place(new GameObject("spawn " + (i + 1)), game.spawnPoint.transform, new Vector3(i * 100, 0, 0), i * 30);
		game.parkingPoint = new GameObject("parkingPoint");
		for (int i = 0; i < 3; i++)
		{
			// The parking points sit at z 40, 80 and 120. Each gets the children sign, passenger
			// and arrow, in that order, and the passenger's Rigidbody is kinematic.
			GameObject point = Place(new GameObject("parking " + (i + 1)), game.parkingPoint.transform, new Vector3(20, 0, 40 * (i + 1)), 0);
			Place(new GameObject("sign"), point.transform, Vector3.zero, 0);
			GameObject passenger = Place(new GameObject("passenger" + (i + 1), typeof(Rigidbody), typeof(Collider), typeof(PassengerEntrance)), point.transform, new Vector3(3, 0, 0), 0);
			passenger.GetComponent<Rigidbody>().isKinematic = true;
			Place(new GameObject("model", typeof(Animator)), passenger.transform, Vector3.zero, 0);
			Place(new GameObject("arrow"), point.transform, Vector3.zero, 0);
		}
		// This object is also the minimap camera's follow target further down.
		GameObject hardle = Place(new GameObject("Hardle") { tag = "Hardle" }, null, new Vector3(60, 0, 60), 0);

		HoodScript hood = Fill(Add<HoodScript>("HoodScript"));
		// These arrays are set after Fill, which leaves them alone because it handles only object,
		// component and clip fields.
		hood.messages = new[] { "Welcome, driver", "Wait for a call", "Drive with care", "Keep to the road" };
		hood.callmessages = new[] { "A passenger needs a ride", "Pick the passenger up" };
		hood.clips = Enumerable.Range(0, 4).Select(i => new AudioClip { name = "radio " + i }).ToArray();
		hood.infomessages.gameObject.AddComponent<Text>();
		hood.timeText.gameObject.AddComponent<bubbleEffect>().enabled = false;
		hood.passengerDropTime.gameObject.AddComponent<bubbleEffect>().enabled = false;
		hood.phoneButton.interactable = false;
		hood.phoneButton.gameObject.AddComponent<BubbleFast>().enabled = false;
		WithBox(hood.phoneButton.gameObject);
		// GetChild(0) is the box that WithBox added on the line before; without that call there
		// would be no child 0 here.
		Hide(hood.phoneButton.transform.GetChild(0).gameObject, hood.callYesButton.gameObject, hood.callNoButton.gameObject);
		Hide(hood.pauseMenu, hood.loading, hood.dollarSign, hood.noVideo, hood.freeCashDialogue, hood.exitpanel,
			hood.phoneCallSource, hood.chalanPrice, hood.goodJob, hood.gameComplete, hood.gameFailed);
		Offset(hood.passengermissed, hood.passengerlost);

		Add<PassengerControllerScript>("PassengerControllerScript");
		GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(AudioSource), typeof(SmoothFollowCSharp1), typeof(CameraShaker)) { tag = "MainCamera" };
		// The camera's sound source starts with the first radio clip.
		camera.GetComponent<AudioSource>().clip = hood.clips[0];
		CheckQualitySettingsOnGamePlay quality = Fill(Add<CheckQualitySettingsOnGamePlay>("CheckQualitySettings"));
		quality.soundSource.AddComponent<AudioSource>();
		quality.musicSource.AddComponent<AudioSource>();
		Ui("gas", null, typeof(CameraShakerOnGas));
		Add<RayCastControllerScript>("RayCastController");
		Add<SmoothFollowCSharp>("minimap camera").target = hardle.transform;
		ObjectRotation coin = Add<ObjectRotation>("coin");
		coin.speed = 90;
		coin.y = true;
		AnimationScript arrow = Add<AnimationScript>("destination arrow");
		arrow.axis = "y";
		arrow.value = 2;
	}

	static void GameOverScene()
	{
		GameOver over = Fill(Add<GameOver>("GameOver"));
		Hide(over.crash, over.timeUp, over.levelComplete, over.loading, over.rateUs,
			over.earn, over.time, over.f_earn, over.f_time, over.t_earn, over.t_time);
		WithBox(over.earn, over.time, over.f_earn, over.f_time, over.t_earn, over.t_time);
		// nextButton starts as a bare UI object from Fill; here it gets a Button that cannot be
		// clicked.
		over.nextButton.AddComponent<Button>().interactable = false;
		over.nextButton.AddComponent<BubbleFast>().enabled = false;
		over.restart.AddComponent<BubbleFast>().enabled = false;
		Offset(over.header, over.midshine, over.mideshine, over.shine, over.restart, over.home, over.next,
			over.f_header, over.f_midshine, over.f_mideshine, over.f_shine, over.t_header, over.t_midshine, over.t_mideshine, over.t_shine);
	}

	static T Add<T>(string name) where T : Component
	{
		// The new object carries just the one script, which this method returns.
		return new GameObject(name).AddComponent<T>();
	}

	/// <summary>
	/// A UI object (with a RectTransform), under parent when one is given.
	/// </summary>
	static GameObject Ui(string name, GameObject parent = null, params Type[] components)
	{
		// RectTransform is added after the components asked for. A null parent leaves the object
		// at the scene root.
		GameObject o = new GameObject(name, components.Append(typeof(RectTransform)).ToArray());
		o.transform.parent = parent?.transform;
		return o;
	}

	static GameObject Place(GameObject o, Transform parent, Vector3 position, float yaw)
	{
		// The position and yaw are relative to the parent; with a null parent they are world
		// values.
		o.transform.parent = parent;
		o.transform.localPosition = position;
		o.transform.localRotation = Quaternion.Euler(0, yaw, 0);
		return o;
	}

	/// <summary>
	/// Links each unset public object, component and clip field of the script to a new object named
	/// after the field, as the engine's scene loading links them; hidden fields are the script's own.
	/// </summary>
	static T Fill<T>(T script) where T : MonoBehaviour
	{
		// Only public instance fields declared on or inherited by T are looked at. A field that is
		// already set or marked HideInInspector keeps its value, and a field of any other type
		// stays as it is.
		foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.GetValue(script) != null || field.IsDefined(typeof(HideInInspector)))
				continue;
			if (field.FieldType == typeof(GameObject))
				field.SetValue(script, Ui(field.Name));
			else if (field.FieldType == typeof(AudioClip))
				field.SetValue(script, new AudioClip { name = field.Name });
			else if (typeof(Component).IsAssignableFrom(field.FieldType))
				field.SetValue(script, Ui(field.Name, null, field.FieldType).GetComponent(field.FieldType));
		}
		return script;
	}

	static GameObject[] Hidden(string name, int count)
	{
		// Numbering starts at 1, so a count of 6 gives the names "name 1" to "name 6".
		GameObject[] objects = Enumerable.Range(1, count).Select(i => Ui(name + " " + i)).ToArray();
		Hide(objects);
		return objects;
	}

	static void Hide(params GameObject[] objects)
	{
		foreach (GameObject o in objects)
			o.SetActive(false);
	}

	/// <summary>
	/// Gives each panel its child 0, the box that pops up.
	/// </summary>
	static void WithBox(params GameObject[] panels)
	{
		// The box is named after its panel with " box" added to the end.
		foreach (GameObject panel in panels)
			Ui(panel.name + " box", panel);
	}

	/// <summary>
	/// Starts each piece off its place, so that sliding it to (0, 0, 0) shows.
	/// </summary>
	static void Offset(params GameObject[] pieces)
	{
		// Only the local y changes, to 800; x and z are set to zero.
		foreach (GameObject piece in pieces)
			piece.transform.localPosition = new Vector3(0, 800, 0);
	}
}
