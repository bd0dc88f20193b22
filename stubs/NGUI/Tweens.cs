// Replacement of NGUI (the Unity UI add-on), not the real library: tweens and SpringPosition. They advance with engine time
// (Time.deltaTime) in Update and apply their value to the transform or widget.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
	public enum Style { Once, Loop, PingPong }
	public delegate void OnFinished(UITweener tween);

	public static UITweener current;
	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float delay, duration = 1f;
	public GameObject eventReceiver { get; set; }
	public string callWhenFinished;
	public OnFinished onFinished;

	float mFactor, mWait;
	bool mForward = true, mStarted;

	/// <summary>Progress 0..1 before easing.</summary>
	public float tweenFactor { get { return mFactor; } set { mFactor = Mathf.Clamp01(value); } }

	void Update()
	{
		float delta = Time.deltaTime;
		if (!mStarted) { mStarted = true; mWait = delay; }
		if (mWait > 0f) { mWait -= delta; return; }
		float speed = duration > 0f ? 1f / duration : 1000f;
		mFactor += (mForward ? speed : -speed) * delta;
		if (style == Style.Loop) { if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor); }
		else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
			mFactor = Mathf.Clamp01(mFactor);
			mForward = !mForward;
		}
		if (style == Style.Once && (mForward ? mFactor >= 1f : mFactor <= 0f))
		{
			mFactor = mForward ? 1f : 0f;
			Sample(mFactor, true);
			enabled = false;
			Finished();
		}
		else Sample(mFactor, false);
	}

	void Finished()
	{
		UITweener prev = current;
		current = this;
		if (onFinished != null) onFinished(this);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		current = prev;
	}

	public void Sample(float factor, bool isFinished)
	{
		float v = Mathf.Clamp01(factor);
		const float pi2 = Mathf.PI * 2f;
		switch (method)
		{
			case Method.EaseIn: v = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - v)); break;
			case Method.EaseOut: v = Mathf.Sin(0.5f * Mathf.PI * v); break;
			case Method.EaseInOut: v = v - Mathf.Sin(v * pi2) / pi2; break;
			case Method.BounceIn: v = Bounce(v); break;
			case Method.BounceOut: v = 1f - Bounce(1f - v); break;
		}
		OnUpdate(v, isFinished);
	}

	static float Bounce(float v)
	{
		const float k = 7.5625f, d = 2.75f;
		if (v < 1f / d) return k * v * v;
		if (v < 2f / d) { v -= 1.5f / d; return k * v * v + 0.75f; }
		if (v < 2.5f / d) { v -= 2.25f / d; return k * v * v + 0.9375f; }
		v -= 2.625f / d;
		return k * v * v + 0.984375f;
	}

	/// <summary>Back to the start of the current direction (delay counts again), showing that value.</summary>
	public void Reset()
	{
		mStarted = false;
		mFactor = mForward ? 0f : 1f;
		Sample(mFactor, false);
	}

	/// <summary>Runs forward (to "to") or backward (to "from") from where it is.</summary>
	public void Play(bool forward)
	{
		mForward = forward;
		enabled = true;
	}

	/// <summary>Jumps to the end of the current direction and finishes now.</summary>
	public void quickFinish()
	{
		mFactor = mForward ? 1f : 0f;
		Sample(mFactor, true);
		enabled = false;
		Finished();
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	/// <summary>T on go (added if missing), set to play once forward from the start over duration, callbacks cleared.</summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = NGUITools.Find<T>(go) ?? go.AddComponent<T>();
		comp.mStarted = false;
		comp.mForward = true;
		comp.mFactor = 0f;
		comp.duration = duration;
		comp.style = Style.Once;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.onFinished = null;
		comp.enabled = true;
		return comp;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	public Vector3 position { get { return transform.localPosition; } set { transform.localPosition = value; } }
	protected override void OnUpdate(float f, bool isFinished) { position = from * (1f - f) + to * f; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = comp.position;
		comp.to = pos;
		if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	public Vector3 scale { get { return transform.localScale; } set { transform.localScale = value; } }
	protected override void OnUpdate(float f, bool isFinished) { scale = from * (1f - f) + to * f; }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = comp.scale;
		comp.to = scale;
		if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}
}

/// <summary>Fades the UIPanel on this object, else the first widget in it or below.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	float mAlpha = 1f;

	public float alpha
	{
		get { UIPanel p = NGUITools.Find<UIPanel>(gameObject); if (p != null) return p.alpha; UIWidget w = GetComponentInChildren<UIWidget>(); return w != null ? w.alpha : mAlpha; }
		set { mAlpha = value; UIPanel p = NGUITools.Find<UIPanel>(gameObject); if (p != null) { p.alpha = value; return; } UIWidget w = GetComponentInChildren<UIWidget>(); if (w != null) w.alpha = value; }
	}
	protected override void OnUpdate(float f, bool isFinished) { alpha = Mathf.Lerp(from, to, f); }
}

/// <summary>Tints the first widget on this object or below.</summary>
public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;
	Color mColor = Color.white;

	public Color color
	{
		get { UIWidget w = GetComponentInChildren<UIWidget>(); return w != null ? w.color : mColor; }
		set { mColor = value; UIWidget w = GetComponentInChildren<UIWidget>(); if (w != null) w.color = value; }
	}
	protected override void OnUpdate(float f, bool isFinished) { color = Color.Lerp(from, to, f); }
}

/// <summary>Moves the object toward target (local, or world with worldSpace), faster with strength;
/// on arrival it stops and calls onFinished and callWhenFinished(this) on eventReceiver.</summary>
public class SpringPosition : MonoBehaviour
{
	public delegate void OnFinished();

	public static SpringPosition current;
	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public bool worldSpace;
	public GameObject eventReceiver { get; set; }
	public string callWhenFinished;
	public OnFinished onFinished;

	void Update()
	{
		Vector3 p = worldSpace ? transform.position : transform.localPosition;
		p = Vector3.Lerp(p, target, 1f - (float)System.Math.Exp(-strength * Time.deltaTime));
		bool done = (target - p).sqrMagnitude < 0.0001f;
		if (done) p = target;
		if (worldSpace) transform.position = p; else transform.localPosition = p;
		if (!done) return;
		enabled = false;
		SpringPosition prev = current;
		current = this;
		if (onFinished != null) onFinished();
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		current = prev;
	}

	public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPosition sp = NGUITools.Find<SpringPosition>(go) ?? go.AddComponent<SpringPosition>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}
