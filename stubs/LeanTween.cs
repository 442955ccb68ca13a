// Stand-in for the LeanTween tweening package: a small working replacement written from this game's
// calls. Tweens and delayed calls run in the Update of a LeanTween object that the first one puts into
// the scene, on scaled time unless told to ignore it; a scene load drops them with that object.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LeanTween : MonoBehaviour
{
	static LeanTween runner;
	static readonly List<LTDescr> tweens = new List<LTDescr>();
	static int lastId;

	static LTDescr Add(LTDescr tween)
	{
		if (!runner)
		{
			tweens.Clear();
			runner = new GameObject("~LeanTween").AddComponent<LeanTween>();
		}
		tween.id = ++lastId;
		tweens.Add(tween);
		return tween;
	}

	/// <summary>
	/// Slides the UI object's anchored (local) position to the given one.
	/// </summary>
	public static LTDescr move(RectTransform rectTrans, Vector3 to, float time)
	{
		return Add(new LTDescr { target = rectTrans, from = rectTrans.localPosition, to = to, time = time });
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		return Add(new LTDescr { target = gameObject.transform, scaling = true, from = gameObject.transform.localScale, to = to, time = time });
	}

	public static LTDescr delayedCall(float delayTime, Action callback)
	{
		return Add(new LTDescr { time = delayTime, onComplete = callback });
	}

	public static void cancel(int uniqueId) { tweens.RemoveAll(t => t.id == uniqueId); }

	void Update()
	{
		foreach (LTDescr tween in tweens.ToArray())
			if (tween.Advance() && tweens.Remove(tween))
				tween.onComplete?.Invoke();
	}
}

public class LTDescr
{
	public int id;
	internal Transform target;
	internal bool scaling, spring, pingPong, ignoreTimeScale;
	internal Vector3 from, to;
	internal float time, passed;
	internal Action onComplete;

	/// <summary>
	/// Overshoots and settles, swinging less each time.
	/// </summary>
	public LTDescr setEaseSpring() { spring = true; return this; }
	public LTDescr setIgnoreTimeScale(bool useUnScaledTime) { ignoreTimeScale = useUnScaledTime; return this; }
	public LTDescr setLoopPingPong() { pingPong = true; return this; }

	/// <summary>
	/// One frame of the tween; true once it is over and its call is due.
	/// </summary>
	internal bool Advance()
	{
		if (target is not null && !target)
			return true;
		passed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		float f = time > 0 ? Mathf.Clamp01(passed / time) : 1;
		if (pingPong)
			f = Mathf.PingPong(passed / time, 1);
		else if (spring)
			f = 1 - (float)Math.Cos(f * 4.5 * Math.PI) * (1 - f) * (1 - f);
		if (target is not null)
		{
			Vector3 value = from + (to - from) * f;
			if (scaling)
				target.localScale = value;
			else
				target.localPosition = value;
		}
		return !pingPong && passed >= time;
	}
}
