// Stand-in for the NGUI user-interface kit: tweens of position, scale, alpha and rotation, advanced
// by Time.deltaTime in Update (draws nothing).
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public enum Method { Linear, EaseIn, EaseOut, BounceIn, BackIn, BackOut, CircOut, ExpoIn, ExpoOut, QuarticIn, QuarticOut, SinIn }
	/// <summary>
	/// PingPongOne and PingPongTwo stop after one or two returns to the start, whereas NGUI's own
	/// Style has only Once, Loop and PingPong.
	/// </summary>
	public enum Style { Once, Loop, PingPong, PingPongOne, PingPongTwo }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float delay = 0f;
	public float duration = 1f;

	List<EventDelegate.Callback> finished = new List<EventDelegate.Callback>();
	float elapsed;		// seconds since Begin (counts the delay)
	float factor;		// position in the current pass, 0..1
	float direction = 1f;
	int turns;			// returns to the start (PingPongOne/Two)
	const float Slack = 0.0001f;	// float sums of deltaTime land a hair short of the end

	public void SetOnFinished(EventDelegate.Callback del) {
		finished.Clear();
		finished.Add(del);
	}

	public void RemoveOnFinished() {
		finished.Clear();
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	// Reuses the T on go (exact type) or adds one, and restarts it as a Once tween.
	public static T Begin<T>(GameObject go, float duration) where T : UITweener {
		T comp = null;
		foreach (T t in go.GetComponents<T>()) {
			if (t.GetType() == typeof(T)) { comp = t; break; }
		}
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.style = Style.Once;
		comp.delay = 0f;
		comp.elapsed = 0f;
		comp.factor = 0f;
		comp.direction = 1f;
		comp.turns = 0;
		comp.enabled = true;
		return comp;
	}

	void Update() {
		// This stub advances with the scaled Time.deltaTime; NGUI's tweens by default have
		// ignoreTimeScale set and run on real time, so they keep moving when Time.timeScale is
		// zero.
		float dt = Time.deltaTime;
		elapsed += dt;
		if (elapsed < delay) return;
		float step = Mathf.Min(dt, elapsed - delay);
		factor += direction * (duration > 0f ? step / duration : 1f);

		if (style == Style.Once) {
			if (factor >= 1f - Slack) { Finish(1f); return; }
		} else if (style == Style.Loop) {
			if (factor > 1f) factor -= Mathf.Floor(factor);
		} else if (direction > 0f && factor >= 1f - Slack) {
			factor = Mathf.Clamp01(2f - factor);
			direction = -1f;
		} else if (direction < 0f && factor <= Slack) {
			factor = Mathf.Clamp01(-factor);
			direction = 1f;
			turns++;
			if ((style == Style.PingPongOne && turns >= 1) || (style == Style.PingPongTwo && turns >= 2)) {
				Finish(0f);
				return;
			}
		}
		OnUpdate(Ease(factor), false);
	}

	// Applies the end value exactly, stops, then runs a copy of the finish callbacks
	// (a callback may Begin this tween again).
	void Finish(float end) {
		factor = end;
		OnUpdate(end, true);
		enabled = false;
		foreach (EventDelegate.Callback del in new List<EventDelegate.Callback>(finished)) {
			if (del != null) del();
		}
	}

	float Ease(float f) {
		const float s = 1.70158f;
		float pi = Mathf.PI;
		switch (method) {
			// This EaseIn is a plain square (f 0.5 gives 0.25); NGUI's EaseIn follows a sine curve
			// instead.
			case Method.EaseIn: return f * f;
			case Method.EaseOut: return 1f - (1f - f) * (1f - f);
			case Method.BounceIn: return 1f - BounceOut(1f - f);
			case Method.BackIn: return f * f * ((s + 1f) * f - s);
			case Method.BackOut: f -= 1f; return f * f * ((s + 1f) * f + s) + 1f;
			case Method.CircOut: f -= 1f; return Mathf.Sqrt(1f - f * f);
			case Method.ExpoIn: return f <= 0f ? 0f : Mathf.Pow(2f, 10f * (f - 1f));
			case Method.ExpoOut: return f >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * f);
			case Method.QuarticIn: return f * f * f * f;
			case Method.QuarticOut: f = 1f - f; return 1f - f * f * f * f;
			case Method.SinIn: return 1f - Mathf.Cos(f * pi / 2f);
			default: return f;
		}
	}

	static float BounceOut(float f) {
		if (f < 1f / 2.75f) return 7.5625f * f * f;
		if (f < 2f / 2.75f) { f -= 1.5f / 2.75f; return 7.5625f * f * f + 0.75f; }
		if (f < 2.5f / 2.75f) { f -= 2.25f / 2.75f; return 7.5625f * f * f + 0.9375f; }
		f -= 2.625f / 2.75f;
		return 7.5625f * f * f + 0.984375f;
	}
}

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished) {
		transform.localPosition = from + (to - from) * factor;
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) {
		TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
		comp.from = go.transform.localPosition;
		comp.to = pos;
		return comp;
	}
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor, bool isFinished) {
		transform.localScale = from + (to - from) * factor;
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale) {
		TweenScale comp = UITweener.Begin<TweenScale>(go, duration);
		comp.from = go.transform.localScale;
		comp.to = scale;
		return comp;
	}
}

// Fades the UIWidget on the object, or else its UIPanel (neither: nothing changes).
public class TweenAlpha : UITweener {
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor, bool isFinished) {
		float a = from + (to - from) * factor;
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) { widget.alpha = a; return; }
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.alpha = a;
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha) {
		TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
		UIWidget widget = go.GetComponent<UIWidget>();
		UIPanel panel = go.GetComponent<UIPanel>();
		comp.from = widget != null ? widget.alpha : panel != null ? panel.alpha : 1f;
		comp.to = alpha;
		return comp;
	}
}

// Slerp when quaternionLerp, else a lerp of the euler angles (0 to 359 turns all the way round).
public class TweenRotation : UITweener {
	public Quaternion from = Quaternion.identity;
	public Quaternion to = Quaternion.identity;
	public bool quaternionLerp = false;

	protected override void OnUpdate(float factor, bool isFinished) {
		if (quaternionLerp) {
			transform.localRotation = Quaternion.Slerp(from, to, factor);
		} else {
			Vector3 a = from.eulerAngles;
			Vector3 b = to.eulerAngles;
			transform.localRotation = Quaternion.Euler(a + (b - a) * factor);
		}
	}

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot) {
		TweenRotation comp = UITweener.Begin<TweenRotation>(go, duration);
		comp.from = go.transform.localRotation;
		comp.to = rot;
		return comp;
	}
}
