// Stand-in for the LeanTween library: alpha, move and moveLocal run over frames on the engine's
// clock (the engine ticks it after LateUpdate), with setDelay, setOnComplete, isTweening and cancel.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
	internal GameObject target;
	internal float delay, duration, elapsed;
	internal Action<float> apply;
	internal Action begin;
	internal Action onComplete;
	internal bool begun;

	public LTDescr setDelay(float seconds) { delay = seconds; return this; }
	public LTDescr setOnComplete(Action action) { onComplete = action; return this; }
	/// <summary>
	/// The ease is ignored in this stub, so every tween moves linearly with time; LeanTween shapes
	/// the progress with the chosen curve.
	/// </summary>
	public LTDescr setEase(LeanTweenType ease) { return this; }
}

public enum LeanTweenType { notUsed, linear, easeInQuad, easeOutQuad, easeInOutQuad }

public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();

	static LTDescr Add(GameObject target, float duration, Action begin, Action<float> apply)
	{
		LTDescr d = new LTDescr { target = target, duration = duration, begin = begin, apply = apply };
		tweens.Add(d);
		return d;
	}

	/// <summary>Fades the alpha of the object's sprites and texts, its children's with them.</summary>
	public static LTDescr alpha(GameObject target, float to, float time)
	{
		List<Component> parts = new List<Component>();
		Dictionary<Component, float> from = new Dictionary<Component, float>();
		return Add(target, time, () =>
		{
			parts.Clear();
			parts.AddRange(target.GetComponentsInChildren<SpriteRenderer>(true));
			parts.AddRange(target.GetComponentsInChildren<TextMesh>(true));
			foreach (Component c in parts) from[c] = c is SpriteRenderer s ? s.color.a : ((TextMesh)c).color.a;
		}, t =>
		{
			foreach (Component c in parts)
			{
				float a = from[c] + (to - from[c]) * t;
				if (c is SpriteRenderer s) s.color = new Color(s.color.r, s.color.g, s.color.b, a);
				else { TextMesh m = (TextMesh)c; m.color = new Color(m.color.r, m.color.g, m.color.b, a); }
			}
		});
	}

	public static LTDescr move(GameObject target, Vector3 to, float time)
	{
		Vector3 from = Vector3.zero;
		return Add(target, time, () => from = target.transform.position, t => target.transform.position = Vector3.Lerp(from, to, t));
	}

	public static LTDescr moveLocal(GameObject target, Vector3 to, float time)
	{
		Vector3 from = Vector3.zero;
		return Add(target, time, () => from = target.transform.localPosition, t => target.transform.localPosition = Vector3.Lerp(from, to, t));
	}

	public static bool isTweening(GameObject target) { return tweens.Exists(d => d.target == (object)target); }
	public static void cancel(GameObject target) { tweens.RemoveAll(d => d.target == (object)target); }
	public static void cancelAll() { tweens.Clear(); }

	internal static void Tick()
	{
		foreach (LTDescr d in tweens.ToArray())
		{
			if (!tweens.Contains(d)) continue;
			if (d.target == null) { tweens.Remove(d); continue; }
			d.elapsed += Time.deltaTime;
			if (d.elapsed < d.delay) continue;
			if (!d.begun) { d.begun = true; d.begin(); }
			float t = d.duration <= 0 ? 1 : Mathf.Clamp01((d.elapsed - d.delay) / d.duration);
			d.apply(t);
			if (t >= 1)
			{
				tweens.Remove(d);
				d.onComplete?.Invoke();
			}
		}
	}
}
