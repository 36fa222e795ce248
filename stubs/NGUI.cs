// Stand-in for NGUI, the UI library: touch events on objects and tweens on game time.
// Not the library: only the members the project calls, written from those calls.
using System;
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	public VoidDelegate onClick;
	public BoolDelegate onPress;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}
}

/// <summary>
/// The object under the current touch. Press and Release are the host's part of a touch: a touch
/// reaches an active object with an enabled collider; anything else falls through to an untagged
/// fall-through object, so currentObject is never null while a finger is down.
/// </summary>
public static class UICamera
{
	static GameObject fallThrough;

	public static GameObject currentObject { get; private set; }

	public static void Press(GameObject go)
	{
		if (!go || !go.activeInHierarchy || !go.collider2D || !go.collider2D.enabled)
		{
			if (!fallThrough) fallThrough = new GameObject("UI Fall Through");
			go = fallThrough;
		}
		currentObject = go;
		go.SendMessage("OnPress", true);
	}

	public static void Release()
	{
		GameObject go = currentObject;
		currentObject = null;
		if (!go) return;
		go.SendMessage("OnPress", false);
		go.SendMessage("OnClick");
	}
}

/// <summary>
/// Moves a value from 'from' to 'to' over duration seconds of game time, after delay, then stops
/// (disabled). Playing forward or in reverse goes on from the value where the tween stands.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseInOut }
	public enum Style { Once }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;
	public bool ignoreTimeScale = true;

	float mFactor, mStartFactor;
	int mDirection = 1;
	bool mStarted, mDelayed;
	double mStartTime;

	public void PlayForward() { Play(1); }
	public void PlayReverse() { Play(-1); }

	void Play(int direction)
	{
		mDirection = direction;
		mStarted = true;
		mDelayed = false;
		mStartTime = Engine.now;
		mStartFactor = mFactor;
		enabled = true;
	}

	/// <summary>The delay is taken when the tween first updates, so a caller may set it after Begin.</summary>
	void Update()
	{
		if (!mStarted) Play(mDirection);
		if (!mDelayed) { mDelayed = true; mStartTime += delay; }
		double t = Engine.now - mStartTime;
		if (t < 0) return;
		float f = mStartFactor + mDirection * (duration > 0f ? (float)(t / duration) : 1f);
		bool finished = mDirection > 0 ? f >= 1f - 1e-5f : f <= 1e-5f;
		Sample(finished ? (mDirection > 0 ? 1f : 0f) : f, finished);
		if (finished) { mStarted = false; enabled = false; }
	}

	/// <summary>Sets the value that the tween has at that factor (0 is 'from', 1 is 'to').</summary>
	public void Sample(float factor, bool isFinished)
	{
		mFactor = factor;
		if (method == Method.EaseInOut)
			factor -= (float)(Math.Sin(factor * 2 * Math.PI) / (2 * Math.PI));
		OnUpdate(factor);
	}

	protected abstract void OnUpdate(float factor);

	/// <summary>Reuses or adds the tween on the object and plays it forward from the start.</summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.Play(1);
		return comp;
	}
}

/// <summary>A tween of a Vector3 value.</summary>
public abstract class TweenVector3 : UITweener
{
	public Vector3 from, to;

	public abstract Vector3 value { get; set; }

	protected override void OnUpdate(float factor) { value = Vector3.Lerp(from, to, factor); }

	protected static T Begin<T>(GameObject go, float duration, Vector3 target) where T : TweenVector3
	{
		T comp = Begin<T>(go, duration);
		comp.from = comp.value;
		comp.to = target;
		return comp;
	}
}

public class TweenPosition : TweenVector3
{
	public override Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) { return Begin<TweenPosition>(go, duration, pos); }
}

/// <summary>Tweens the Euler angles, so it turns through the angle values, not the shortest way.</summary>
public class TweenRotation : UITweener
{
	public Vector3 from, to;

	public Quaternion value { get { return transform.localRotation; } set { transform.localRotation = value; } }

	protected override void OnUpdate(float factor) { value = Quaternion.Euler(Vector3.Lerp(from, to, factor)); }

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation comp = Begin<TweenRotation>(go, duration);
		comp.from = comp.value.eulerAngles;
		comp.to = rot.eulerAngles;
		return comp;
	}
}

public class TweenScale : TweenVector3
{
	public override Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale) { return Begin<TweenScale>(go, duration, scale); }
}

/// <summary>Tweens the alpha of the object's SpriteRenderer colour.</summary>
public class TweenAlpha : UITweener
{
	public float from, to;

	public float value
	{
		get { return GetComponent<SpriteRenderer>().color.a; }
		set { GetComponent<SpriteRenderer>().color.a = value; }
	}

	protected override void OnUpdate(float factor) { value = from + (to - from) * factor; }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		return comp;
	}
}
