/*
 * Shows an animated head, with a separate button animation looping from Start. Either show
 * coroutine waits showDelayTime, starts a looping idle, plays showTween, then schedules an idle
 * variation every 4 seconds after a random 1–3 second first delay. The locked variant always
 * alternates between two fixed animations. The unlocked variant picks a random variation and may
 * add a howl sound.
 */
using UnityEngine;
using System;
using System.Collections;

public class HeadFlag : MonoBehaviour {
	
	public SkeletonAnimation headAnim;
	public string[] idleName;
	public string[] lockIdleName;
	public string[] howlVoice;
	public float howlDelay;

	public SkeletonAnimation buttonAnim;

	public TweenScale showTween;
	public float showDelayTime;
	
	void Start(){
		buttonAnim.state.SetAnimation(0, "animation", true);
	}
	/// <summary>
	/// Calling this and HeadShow on the same object schedules both repeating idles.
	/// </summary>
	public IEnumerator LockHeadShow(){
		yield return new WaitForSeconds(showDelayTime);
		headAnim.enabled = true;
		headAnim.state.SetAnimation (0,lockIdleName[0],true);
		showTween.enabled = true;
		InvokeRepeating("LockHeadIdle",UnityEngine.Random.Range(1f,3f),4f);		
	}
	/// <summary>
	/// Plays lockIdleName[1] once, then queues lockIdleName[0] to loop again once it ends.
	/// </summary>
	void LockHeadIdle(){
		headAnim.state.SetAnimation (0,lockIdleName[1],false);
		headAnim.state.AddAnimation (0,lockIdleName[0],true,0);
	}
	
	public IEnumerator HeadShow(){
		yield return new WaitForSeconds(showDelayTime);
		headAnim.enabled = true;
		headAnim.state.SetAnimation (0,idleName[0],true);
		showTween.enabled = true;
		InvokeRepeating("HeadIdle",UnityEngine.Random.Range(1f,3f),4f);
	}
	/// <summary>
	/// idleName[0] is the resting loop, and the other entries are one-shot variations, so at least
	/// two names are expected.
	/// </summary>
	void HeadIdle(){
		// The int Random.Range excludes its upper bound, so a length of 4 yields index 1, 2 or 3.
		int idleIndex = UnityEngine.Random.Range(1,idleName.Length);
		headAnim.state.SetAnimation (0,idleName[idleIndex],false);
		// Only the last variation howls: with 4 names, index 3 plays a random howlVoice clip
		// howlDelay seconds after it starts.
		if(idleIndex == idleName.Length -1){
			App.MgrTool.YieldMethod(howlDelay,delegate {
				App.MgrAudio.RandomPlay(howlVoice,false);
			});
		}
		headAnim.state.AddAnimation (0,idleName[0],true,0);
	}
	public void ButtonOnPress(){
		// Triples the playback speed so the one-shot press animation finishes quickly.
		buttonAnim.timeScale = 3f;
		buttonAnim.state.SetAnimation(0, "animation3", false);
	}
}
