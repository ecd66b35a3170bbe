// Stand-in for the LeanTween tween library: each tween moves, scales, turns or fades its object
// over engine time (stepped by UnityEngine.Host) and calls its completion action at the end.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeInQuad, easeInOutQuad, easeInExpo, easeOutExpo, easeInOutExpo }

public class LTDescr
{
	internal GameObject target;
	internal float time, elapsed;
	internal Func<float[]> from;
	internal Action<float[], float[], float> apply;
	internal float[] start, to;
	internal LeanTweenType ease;
	internal Action onComplete;
	internal bool pingPong;

	public LTDescr setEase(LeanTweenType type) { ease = type; return this; }
	public LTDescr setOnComplete(Action action) { onComplete = action; return this; }
	public LTDescr setLoopPingPong() { pingPong = true; return this; }

	internal static float Ease(LeanTweenType type, float t)
	{
		switch (type) {
		case LeanTweenType.easeInQuad: return t * t;
		case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
		case LeanTweenType.easeInExpo: return t <= 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
		case LeanTweenType.easeOutExpo: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
		case LeanTweenType.easeInOutExpo: return t < 0.5f ? Ease(LeanTweenType.easeInExpo, 2 * t) / 2 : 0.5f + Ease(LeanTweenType.easeOutExpo, 2 * t - 1) / 2;
		default: return t;
		}
	}
}

public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();

	static LTDescr Add(GameObject target, float[] to, float time, Func<float[]> from, Action<float[]> apply)
	{
		LTDescr d = new LTDescr { target = target, to = to, time = time, from = from };
		d.apply = (a, b, k) => {
			float[] v = new float[a.Length];
			for (int i = 0; i < v.Length; i++) v[i] = a[i] + (b[i] - a[i]) * k;
			apply(v);
		};
		tweens.Add(d);
		return d;
	}

	static float[] V(Vector3 v) { return new[] { v.x, v.y, v.z }; }
	static Vector3 V(float[] a) { return new Vector3(a[0], a[1], a[2]); }

	static LTDescr Axis(GameObject o, float to, float time, Func<Vector3> get, Action<Vector3> set, int axis)
	{
		return Add(o, new[] { to }, time, () => new[] { V(get())[axis] }, a => { float[] v = V(get()); v[axis] = a[0]; set(V(v)); });
	}

	public static LTDescr move(GameObject o, Vector3 to, float time)
	{
		return Add(o, V(to), time, () => V(o.transform.position), a => o.transform.position = V(a));
	}

	public static LTDescr moveY(GameObject o, float to, float time)
	{
		return Axis(o, to, time, () => o.transform.position, v => o.transform.position = v, 1);
	}

	public static LTDescr moveLocal(GameObject o, Vector3 to, float time)
	{
		return Add(o, V(to), time, () => V(o.transform.localPosition), a => o.transform.localPosition = V(a));
	}

	public static LTDescr moveLocalX(GameObject o, float to, float time)
	{
		return Axis(o, to, time, () => o.transform.localPosition, v => o.transform.localPosition = v, 0);
	}

	public static LTDescr moveLocalY(GameObject o, float to, float time)
	{
		return Axis(o, to, time, () => o.transform.localPosition, v => o.transform.localPosition = v, 1);
	}

	public static LTDescr scale(GameObject o, Vector3 to, float time)
	{
		return Add(o, V(to), time, () => V(o.transform.localScale), a => o.transform.localScale = V(a));
	}

	public static LTDescr scaleX(GameObject o, float to, float time)
	{
		return Axis(o, to, time, () => o.transform.localScale, v => o.transform.localScale = v, 0);
	}

	public static LTDescr scaleY(GameObject o, float to, float time)
	{
		return Axis(o, to, time, () => o.transform.localScale, v => o.transform.localScale = v, 1);
	}

	public static LTDescr rotateZ(GameObject o, float to, float time)
	{
		return Axis(o, to, time, () => o.transform.localEulerAngles, v => o.transform.localEulerAngles = v, 2);
	}

	public static LTDescr rotateLocal(GameObject o, Vector3 to, float time)
	{
		return Add(o, V(to), time, () => V(o.transform.localEulerAngles), a => o.transform.localEulerAngles = V(a));
	}

	// Fades the object's tk2dSprite colour to the given alpha.
	public static LTDescr alpha(GameObject o, float to, float time)
	{
		return Add(o, new[] { to }, time, () => new[] { Sprite(o) == null ? to : Sprite(o).color.a }, a => {
			tk2dSprite s = Sprite(o);
			if (s != null) { Color c = s.color; c.a = a[0]; s.color = c; }
		});
	}

	static tk2dSprite Sprite(GameObject o) { return o == null ? null : o.GetComponent<tk2dSprite>(); }

	public static void cancel(GameObject o)
	{
		tweens.RemoveAll(d => d.target == o);
	}

	internal static void Clear() { tweens.Clear(); }

	/// <summary>
	/// Tweens advance only when this is called with a time step, whereas real LeanTween advances
	/// them itself each frame.
	/// </summary>
	internal static void Step(float dt)
	{
		foreach (LTDescr d in tweens.ToArray()) {
			if (!tweens.Contains(d)) continue;
			if (d.target == null) { tweens.Remove(d); continue; }
			if (d.start == null) d.start = d.from();
			d.elapsed += dt;
			float k = d.time <= 0 ? 1 : Math.Min(1f, d.elapsed / d.time);
			bool back = d.pingPong && ((int)(d.elapsed / Math.Max(d.time, 1e-4f))) % 2 == 1;
			if (d.pingPong) k = (d.elapsed % Math.Max(d.time, 1e-4f)) / Math.Max(d.time, 1e-4f);
			d.apply(d.start, d.to, LTDescr.Ease(d.ease, back ? 1 - k : k));
			if (k >= 1 && !d.pingPong) {
				tweens.Remove(d);
				if (d.onComplete != null) d.onComplete();
			}
		}
	}
}
