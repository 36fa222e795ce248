/*
 * Static helpers that start NGUI tweens on a GameObject from its current value to a target. The
 * short overloads play once with no delay. Each tween uses a chosen easing method, style and
 * delay, and follows Time.timeScale.
 */
using UnityEngine;

public class MyTween : MonoBehaviour {

	public static TweenPosition PositionPlay(GameObject go , float duration , Vector3 pos,UITweener.Method method){
		return PositionPlay(go,duration,pos,method,UITweener.Style.Once,0);
	}

	/// <summary>
	/// from is read from the tweener's current value, so the tween starts wherever the object is
	/// now.
	/// </summary>
	public static TweenPosition PositionPlay(GameObject go , float duration , Vector3 pos,UITweener.Method method , UITweener.Style style , float delay){
		TweenPosition tp = UITweener.Begin<TweenPosition>(go , duration);
		tp.from = tp.value;
		tp.to = pos;
		// A duration of zero or less jumps straight to the end value and disables the tweener, so
		// nothing animates.
		if(duration <= 0.0f){
			tp.Sample(1f, true);
			tp.enabled = false;
		}
		tp.method = method;
		tp.style = style;
		tp.delay = delay;
		// false makes the tween slow down, speed up or pause with Time.timeScale.
		tp.ignoreTimeScale = false;
		return tp;
	}

	public static TweenRotation RotationPlay(GameObject go , float duration, Quaternion rot,UITweener.Method method){
		return RotationPlay(go,duration,rot,method,UITweener.Style.Once,0);
	}
	
	public static TweenRotation RotationPlay(GameObject go , float duration, Quaternion rot,UITweener.Method method , UITweener.Style style , float delay){
		TweenRotation tr = UITweener.Begin<TweenRotation>(go , duration);
		// Rotations are stored as Euler angles, so the tween interpolates angles rather than
		// quaternions.
		tr.from = tr.value.eulerAngles;
		tr.to = rot.eulerAngles;
		if(duration <= 0.0f){
			tr.Sample(1f, true);
			tr.enabled = false;
		}
		tr.method = method;
		tr.style = style;
		tr.delay = delay;
		tr.ignoreTimeScale = false;
		return tr;
	}
	
	public static TweenScale ScalePlay(GameObject go , float duration , Vector3 scale,UITweener.Method method){
		return ScalePlay(go,duration,scale,method,UITweener.Style.Once,0);
	}
	
	public static TweenScale ScalePlay(GameObject go , float duration , Vector3 scale,UITweener.Method method , UITweener.Style style , float delay){
		TweenScale ts = UITweener.Begin<TweenScale>(go , duration);
		// The tween starts from the current scale.
		ts.from = ts.value;
		ts.to = scale;
		if(duration <= 0.0f){
			ts.Sample(1f, true);
			ts.enabled = false;
		}
		ts.method = method;
		ts.style = style;
		ts.delay = delay;
		ts.ignoreTimeScale = false;
		return ts;
	}

	public static TweenAlpha AlphaPlay(GameObject go , float duration , float alpha,UITweener.Method method){
		return AlphaPlay(go,duration,alpha,method,UITweener.Style.Once,0);
	}

	public static TweenAlpha AlphaPlay(GameObject go , float duration , float alpha,UITweener.Method method , UITweener.Style style , float delay){
		TweenAlpha ta = UITweener.Begin<TweenAlpha>(go , duration);
		// The tween starts from the current alpha.
		ta.from = ta.value;
		ta.to = alpha;
		if(duration <= 0.0f){
			ta.Sample(1f, true);
			ta.enabled = false;
		}
		ta.method = method;
		ta.style = style;
		ta.delay = delay;
		ta.ignoreTimeScale = false;
		return ta;
	}
}
