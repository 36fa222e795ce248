/*
 * Plays a bubble-pop animation and sound the first time any player part touches this trigger.
 */
using UnityEngine;

public class POP : MonoBehaviour {

	/// <summary>
	/// 触发泡泡
	/// </summary>
	public GameObject pop;

	void Start () {
		Collider2DEvent.Get(gameObject).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
			if(other.tag == "Player"||other.tag == "PlayerHead"||other.tag == "PlayerBody"){
				// Disabling the collider makes the pop happen only once. The pop animation plays
				// when its Animator is enabled.
				collider2D.enabled = false;
				pop.GetComponent<Animator>().enabled = true;
				App.MgrAudio.MultPlay("big_bubble_pop");
			}
		};	
	}
}
