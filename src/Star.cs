/*
 * A collectible star whose animation starts once it becomes visible. Touching any player-tagged
 * collider disables its collider, plays the disappear animation and sound, and destroys it after
 * one second.
 */
using UnityEngine;

public class Star : MonoBehaviour {
	
	void Start(){
		VisibleEvent.Get(gameObject).Event_BecameVisible += () => {
			gameObject.GetComponent<Animator>().enabled = true;
		};
		Collider2DEvent.Get(gameObject).Event_TriggerEnter2D += (GameObject go , Collider2D other) => {
			if(other.tag == "PlayerHead" || other.tag == "Player"||other.tag == "PlayerBody"){
				gameObject.collider2D.enabled = false;
				GetComponent<Animator>().Play("StarDisappear Animation");
				Destroy(gameObject,1f);
				App.MgrAudio.MultPlay("coin_magic",1f,1f);
			}
		};
	}
}
