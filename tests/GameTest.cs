using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the example's scenes on the stand-in engine from its own PlayerPrefs file, with
/// the console caught; the engine's state is static, so tests run one at a time.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly string prefs = Path.GetTempFileName();
	readonly TextWriter original = Console.Out;
	protected readonly StringWriter console = new StringWriter();

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		Host.Reset();
		Scenes.Register();
		Console.SetOut(console);
		UnityEngine.Random.InitState(7);
	}

	public void Dispose()
	{
		Console.SetOut(original);
		File.Delete(prefs);
	}

	protected static T Load<T>(string scene) where T : UnityEngine.Object
	{
		Host.Load(scene);
		Frame();
		return Find<T>();
	}

	protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
	protected static void Frame() { Host.Step(Program.Frame); }
	protected static void Wait(float seconds) { Program.Wait(seconds); }

	protected static void Back()
	{
		Host.Press(KeyCode.Escape);
		Frame();
	}

	protected static void Set(string key, int value) { PlayerPrefs.SetInt(key, value); }
	protected static int Get(string key) { return PlayerPrefs.GetInt(key); }
	protected static string Scene { get { return Host.scene; } }

	/// <summary>The active object of that name.</summary>
	protected static GameObject Shown(string name) { return Host.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }

	protected static void AtZero(params GameObject[] pieces)
	{
		foreach (GameObject piece in pieces)
			Assert.True(piece.transform.localPosition.magnitude < 0.01f, piece.name + " at " + piece.transform.localPosition);
	}
}
