using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for the game's scripts on the stand-in engine: starts at Splash, steps
/// frames and takes one command a line (call, set, key, wait, show) until the input ends or the game
/// quits. See the README for the commands.
/// </summary>
public static class Program
{
	/// <summary>The length of one frame, in seconds.</summary>
	public const float Frame = 0.02f;

	const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;

	public static void Main()
	{
		Scenes.Register();
		Host.Load("Splash");
		Wait(1);
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
			Run(line);
	}

	/// <summary>
	/// Carries out one command, then runs one frame; says what it can't do and goes on.
	/// </summary>
	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		try
		{
			switch (words[0])
			{
				case "call": Call(words[1], words.Skip(2).ToArray()); break;
				case "set": Set(words[1], words[2]); break;
				case "key": Host.Press(Enum.Parse<KeyCode>(words[1])); break;
				case "wait": Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); return;
				case "show": Show(); return;
				default: Console.WriteLine("Unknown command: " + words[0]); return;
			}
		}
		catch (Exception e)
		{
			Console.WriteLine((e as TargetInvocationException)?.InnerException?.Message ?? e.Message);
			return;
		}
		Host.Step(Frame);
	}

	public static void Wait(float seconds)
	{
		for (int i = (int)Math.Round(seconds / Frame); i > 0 && !Host.quit; i--)
			Host.Step(Frame);
	}

	/// <summary>
	/// The type named, and its first component on an active object when it is a component type.
	/// </summary>
	static (Type, object) Target(string typeName)
	{
		Type type = new[] { typeof(Splash).Assembly, typeof(GameObject).Assembly }.SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == typeName)
			?? throw new ArgumentException("No type " + typeName);
		object target = typeof(Component).IsAssignableFrom(type)
			? Host.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent(type)).FirstOrDefault(c => c != null)
			: null;
		return (type, target);
	}

	static (string, string) Split(string member)
	{
		int dot = member.LastIndexOf('.');
		if (dot < 0)
			throw new ArgumentException("Write Type.member: " + member);
		return (member.Substring(0, dot), member.Substring(dot + 1));
	}

	/// <summary>
	/// Calls the method as a button's click or an engine event would, with the words as its
	/// arguments; a missing argument is given its default.
	/// </summary>
	static void Call(string member, string[] args)
	{
		(string typeName, string name) = Split(member);
		(Type type, object target) = Target(typeName);
		foreach (MethodInfo method in type.GetMethods(Members).Where(m => m.Name == name && m.GetParameters().Length >= args.Length)
			.OrderBy(m => m.GetParameters().Count(p => p.ParameterType == typeof(string))))
		{
			ParameterInfo[] parameters = method.GetParameters();
			object[] values;
			try
			{
				values = parameters.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
			}
			catch (FormatException)
			{
				continue;
			}
			if (!method.IsStatic && target == null)
				throw new ArgumentException($"No active {typeName} in this scene");
			object result = method.Invoke(method.IsStatic ? null : target, values);
			if (method.ReturnType != typeof(void) && !(result is System.Collections.IEnumerator))
				Console.WriteLine(result);
			return;
		}
		throw new ArgumentException($"No {member} that takes {args.Length} argument(s)");
	}

	/// <summary>
	/// Sets a field or property as the inspector or the driving scripts would.
	/// </summary>
	static void Set(string member, string value)
	{
		(string typeName, string name) = Split(member);
		(Type type, object target) = Target(typeName);
		MemberInfo info = type.GetMember(name, Members).FirstOrDefault() ?? throw new ArgumentException("No member " + member);
		bool isStatic = info is FieldInfo f ? f.IsStatic : ((PropertyInfo)info).GetMethod.IsStatic;
		if (!isStatic && target == null)
			throw new ArgumentException($"No active {typeName} in this scene");
		if (info is FieldInfo field)
			field.SetValue(isStatic ? null : target, Convert(value, field.FieldType));
		else
			((PropertyInfo)info).SetValue(isStatic ? null : target, Convert(value, ((PropertyInfo)info).PropertyType));
	}

	/// <summary>
	/// A word as a value of the type; for a component type, the word names the object that has it.
	/// </summary>
	static object Convert(string word, Type type)
	{
		if (type.IsEnum)
			return Enum.Parse(type, word);
		if (typeof(Component).IsAssignableFrom(type))
			return Host.Objects.Where(o => o.name == word).OrderBy(o => !o.activeInHierarchy).Select(o => o.GetComponent(type)).FirstOrDefault(c => c != null)
				?? throw new ArgumentException($"No object {word} with a {type.Name}");
		return System.Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Prints the scene: each active object with its text, a button that is not interactable, a
	/// switched-off component, a sound source's clip, a light's shadows, and its position and
	/// rotation where not zero; then the PlayerPrefs.
	/// </summary>
	static void Show()
	{
		Console.WriteLine("Scene " + SceneManager.GetActiveScene().name);
		foreach (GameObject o in Host.Objects.Where(o => o.activeInHierarchy))
		{
			string line = "  " + o.name;
			foreach (Component c in o.GetComponents<Component>())
				line += c switch
				{
					Text text => $" \"{text.text}\"" + (text.color.Equals(Color.white) ? "" : " " + text.color),
					Button button when !button.interactable => " (not interactable)",
					Behaviour behaviour when !behaviour.enabled => $" ({c.GetType().Name} off)",
					AudioSource source => (source.clip ? " (clip " + source.clip.name + ")" : "") + (source.mute ? " (muted)" : ""),
					Light light => $" (shadows {light.shadows})",
					_ => ""
				};
			if (o.transform.position.magnitude > 0.001f)
				line += " at " + o.transform.position;
			if (o.transform.eulerAngles.magnitude > 0.01f)
				line += " turned " + o.transform.eulerAngles;
			Console.WriteLine(line);
		}
		Console.WriteLine("PlayerPrefs");
		foreach (var pref in Host.Prefs)
			Console.WriteLine($"  {pref.Key} = {pref.Value}");
	}
}
