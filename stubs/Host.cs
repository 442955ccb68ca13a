// The stand-in engine's own side (not a Unity API): what a host program needs to run the scripts,
// namely registering the scenes in build order, loading one, stepping frames and pressing keys. It
// runs the script messages in the engine's order and prints a script's exception and goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class Call
		{
			public MonoBehaviour owner;
			public string method;
			public double due;
		}

		internal class Coroutine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public double due;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Call> invokes = new List<Call>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static bool awake;
		internal static string pending;
		/// <summary>Scaled seconds since the host started.</summary>
		internal static double clock;
		static int frame;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Set by Application.Quit: the host's loop ends.</summary>
		public static bool quit;
		/// <summary>The name of the scene being played.</summary>
		public static string scene { get; private set; }
		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }
		public static IEnumerable<KeyValuePair<string, object>> Prefs { get { return PlayerPrefs.All.OrderBy(p => p.Key); } }

		public static void RegisterScenes(params (string name, Action build)[] buildOrder) { scenes = buildOrder.ToList(); }

		/// <summary>
		/// Drops the scene being played, builds the named one, then sends Awake and OnEnable to the
		/// scripts on its active objects, and Start, so that they are ready before any click.
		/// </summary>
		public static void Load(string name)
		{
			(string name, Action build) next = scenes.FirstOrDefault(s => s.name == name);
			if (next.build == null)
			{
				Console.WriteLine($"Scene '{name}' is not in the build");
				return;
			}
			Clear();
			scene = name;
			Console.WriteLine($"[scene {name}]");
			next.build();
			awake = true;
			foreach (MonoBehaviour b in Behaviours(true))
				Awaken(b);
			StartNew();
		}

		/// <summary>
		/// Puts the engine back as a new run finds it, PlayerPrefs read again from their file.
		/// </summary>
		public static void Reset()
		{
			Clear();
			Input.pressed.Clear();
			pending = scene = null;
			quit = false;
			clock = 0;
			Time.timeScale = 1;
			AudioListener.volume = 1;
			Application.platform = RuntimePlatform.LinuxPlayer;
			Application.internetReachability = NetworkReachability.NotReachable;
			PlayerPrefs.Reload();
		}

		static void Clear()
		{
			objects.ForEach(o => { o.destroyed = true; o.components.ForEach(c => c.destroyed = true); });
			objects.Clear();
			invokes.Clear();
			coroutines.Clear();
			awake = false;
		}

		/// <summary>The key is down during the next frame.</summary>
		public static void Press(KeyCode key) { Input.pressed.Add(key); }

		/// <summary>
		/// One frame of the given length: Start for new scripts, Update, due Invokes and coroutines,
		/// LateUpdate, then a scene load asked for during the frame.
		/// </summary>
		public static void Step(float seconds)
		{
			frame++;
			Input.down.Clear();
			Input.down.UnionWith(Input.pressed);
			Input.pressed.Clear();
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			clock += Time.deltaTime;
			StartNew();
			foreach (MonoBehaviour b in Behaviours(false).Where(b => b.started))
				Send(b, "Update");
			foreach (Call call in invokes.Where(c => c.due <= clock).OrderBy(c => c.due).ToArray())
				if (invokes.Remove(call) && call.owner)
					Send(call.owner, call.method);
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.owner || !c.owner.gameObject.activeInHierarchy)
					coroutines.Remove(c);
				else if (c.frame < frame && c.due <= clock)
					Resume(c);
			foreach (MonoBehaviour b in Behaviours(false).Where(b => b.started))
				Send(b, "LateUpdate");
			if (pending != null)
			{
				string name = pending;
				pending = null;
				Load(name);
			}
		}

		/// <summary>
		/// Start for each enabled script on an active object that has not had it; an IEnumerator
		/// Start runs as a coroutine.
		/// </summary>
		static void StartNew()
		{
			foreach (MonoBehaviour b in Behaviours(false).Where(b => !b.started))
			{
				b.started = true;
				if (Send(b, "Start") is IEnumerator routine)
					StartCoroutine(b, routine);
			}
		}

		/// <summary>
		/// The scripts on active objects, enabled ones only unless told, each checked again as it is
		/// reached, since an earlier script may switch it.
		/// </summary>
		static IEnumerable<MonoBehaviour> Behaviours(bool disabledToo)
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray()
				.Where(b => !b.destroyed && b.gameObject.activeInHierarchy && (disabledToo || b.enabled));
		}

		internal static void Awaken(MonoBehaviour b)
		{
			if (b.awoken)
				return;
			b.awoken = true;
			Send(b, "Awake");
			if (b.enabled)
				Send(b, "OnEnable");
		}

		/// <summary>
		/// An object became active or inactive: its scripts and those of its active children wake or
		/// get OnEnable, or get OnDisable.
		/// </summary>
		internal static void Activated(GameObject o, bool active)
		{
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray())
				if (active)
				{
					if (!b.awoken)
						Awaken(b);
					else if (b.enabled)
						Send(b, "OnEnable");
				}
				else if (b.awoken && b.enabled)
					Send(b, "OnDisable");
			for (int i = 0; i < o.transform.childCount; i++)
				if (o.transform.GetChild(i).gameObject.activeSelf)
					Activated(o.transform.GetChild(i).gameObject, active);
		}

		/// <summary>
		/// Calls the script's method of that name with no parameters, public or not, if it has one.
		/// </summary>
		internal static object Send(Behaviour b, string method)
		{
			Type type = b.GetType();
			if (!methods.TryGetValue((type, method), out MethodInfo info))
			{
				for (Type t = type; t != null && info == null; t = t.BaseType)
					info = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[(type, method)] = info;
			}
			try
			{
				return info?.Invoke(b, null);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException, type.Name + "." + method);
				return null;
			}
		}

		static void Report(Exception e, string where) { Console.WriteLine($"{e.GetType().Name} in {where}: {e.Message}"); }

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Resume(c);
		}

		static void Resume(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext())
				{
					coroutines.Remove(c);
					return;
				}
			}
			catch (Exception e)
			{
				Report(e, c.owner.GetType().Name + " coroutine");
				coroutines.Remove(c);
				return;
			}
			c.frame = frame;
			c.due = clock + (c.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
		}
	}
}
