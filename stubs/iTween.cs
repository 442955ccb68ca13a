// Stand-in for the iTween animation package: a small working replacement written from this game's
// calls. Each tween is an iTween component on the animated object, so it runs only while that object
// is active, on scaled time; time defaults to 1 s.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }
	public enum LoopType { none, pingPong }

	bool punch, local, pingPong;
	int axis;
	float from, to, duration, passed;
	Vector3 rest, amount;

	/// <summary>
	/// Pairs of key and value.
	/// </summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	static iTween Add(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.duration = Get(args, "time", 1);
		return tween;
	}

	static float Get(Hashtable args, string key, float unset = 0) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : unset; }

	/// <summary>
	/// Moves along the axis given by the key x, y or z to its value, linearly; "islocal" moves the
	/// local position, looptype pingPong goes back and forth without end.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = Add(target, args);
		tween.local = args["islocal"] is true;
		tween.pingPong = args["looptype"] is LoopType.pingPong;
		tween.axis = args.ContainsKey("x") ? 0 : args.ContainsKey("y") ? 1 : 2;
		tween.to = Get(args, "xyz".Substring(tween.axis, 1));
		tween.from = (tween.local ? target.transform.localPosition : target.transform.position)[tween.axis];
	}

	/// <summary>
	/// Swells the scale by x, y and z and lets it shake back to where it was.
	/// </summary>
	public static void PunchScale(GameObject target, Hashtable args)
	{
		iTween tween = Add(target, args);
		tween.punch = true;
		tween.rest = target.transform.localScale;
		tween.amount = new Vector3(Get(args, "x"), Get(args, "y"), Get(args, "z"));
	}

	/// <summary>
	/// Ends every tween on the object where it stands.
	/// </summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
			Destroy(tween);
	}

	void Update()
	{
		passed += Time.deltaTime;
		float f = Mathf.Clamp01(passed / duration);
		if (punch)
			transform.localScale = rest + amount * (Mathf.Sin(f * 4 * Mathf.PI) * (1 - f));
		else
		{
			if (pingPong)
				f = Mathf.PingPong(passed / duration, 1);
			Vector3 p = local ? transform.localPosition : transform.position;
			p[axis] = Mathf.Lerp(from, to, f);
			if (local)
				transform.localPosition = p;
			else
				transform.position = p;
		}
		if (f >= 1 && !pingPong)
			Destroy(this);
	}
}
