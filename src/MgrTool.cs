using UnityEngine;
using System.Collections;

/// <summary>
/// Helpers on game time: a delayed call, and the press and shake feedback of a touched object.
/// </summary>
public class MgrTool : MonoBehaviour {

	public void YieldMethod(float delay,System.Action callback){
		StartCoroutine(Yield(delay,callback));
	}

	IEnumerator Yield(float delay,System.Action callback){
		yield return new WaitForSeconds(delay);
		callback();
	}

	/// <summary>
	/// The object grows to scale times its size in the first half of duration and shrinks back in
	/// the second.
	/// </summary>
	public void TweenPress(GameObject go,float duration,float scale){
		StartCoroutine(Press(go,duration,scale));
	}

	IEnumerator Press(GameObject go,float duration,float scale){
		Vector3 size = go.transform.localScale;
		TweenScale.Begin(go,duration/2,size*scale);
		yield return new WaitForSeconds(duration/2);
		TweenScale.Begin(go,duration/2,size);
	}

	/// <summary>
	/// The object jitters around its place every frame for duration, then stands where it was.
	/// </summary>
	public void TweenShake(GameObject go,float duration){
		StartCoroutine(Shake(go,duration));
	}

	IEnumerator Shake(GameObject go,float duration){
		Vector3 pos = go.transform.localPosition;
		for(float t = 0; t < duration; t += Time.deltaTime){
			go.transform.localPosition = pos + new Vector3(Random.Range(-0.1f,0.1f),Random.Range(-0.1f,0.1f),0);
			yield return null;
		}
		go.transform.localPosition = pos;
	}
}
