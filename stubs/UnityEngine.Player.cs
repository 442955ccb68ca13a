// Stand-in for the Unity player's services (UnityEngine, UnityEngine.SceneManagement): time, the
// back key, PlayerPrefs kept in a file, scene loading, and the application and screen settings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// The frame's length times timeScale.
		/// </summary>
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

		/// <summary>
		/// True during the one frame after the host pressed the key.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	}

	/// <summary>
	/// Kept in the file that the PLAYERPREFS_FILE environment variable names (PlayerPrefs.txt in the
	/// working folder when unset), written on every change so that progress survives a restart.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;

		static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; } }

		internal static Dictionary<string, object> All
		{
			get
			{
				if (prefs == null)
				{
					prefs = new Dictionary<string, object>();
					if (File.Exists(FilePath))
						foreach (string[] line in File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(l => l.Length == 3))
							prefs[line[0]] = line[1] == "int" ? int.Parse(line[2], CultureInfo.InvariantCulture) : line[2];
				}
				return prefs;
			}
		}

		internal static void Reload() { prefs = null; }

		static void Set(string key, object value)
		{
			All[key] = value;
			File.WriteAllLines(FilePath, All.Select(p => $"{p.Key}\t{(p.Value is int ? "int" : "string")}\t{p.Value}"));
		}

		public static int GetInt(string key, int defaultValue = 0) { return All.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static string GetString(string key) { return All.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetString(string key, string value) { Set(key, value); }
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	/// <summary>
	/// Opens and quits nothing: says on the console what it would do. The host may set the platform
	/// and the reachability; this machine is offline by default.
	/// </summary>
	public static class Application
	{
		public static string identifier = "com.example.taxi";
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.NotReachable;

		public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL " + url); }

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			Host.quit = true;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	/// <summary>
	/// Loads at the end of the frame from the scenes the host registered in build order.
	/// </summary>
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Host.pending = sceneName; }
		public static void LoadScene(int sceneBuildIndex) { Host.pending = Host.scenes[sceneBuildIndex].name; }
		public static Scene GetActiveScene() { return new Scene { name = Host.scene, buildIndex = Host.scenes.FindIndex(s => s.name == Host.scene) }; }
	}
}
