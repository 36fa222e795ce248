/*
 * Plays sounds for a rolling stone: a landing sound on its first contact with the object named Di,
 * and a splash plus a lower sorting order whenever it enters Water.
 */
using UnityEngine;

public class RollStone : MonoBehaviour {

	bool landed;
	// Use this for initialization
	void Start () {
		Collider2DEvent.Get(gameObject).Event_ColliderEnter2D += delegate(GameObject go, Collision2D other) {
			if(other.gameObject.name == "Di" && !landed){
				App.MgrAudio.Play("rolling_stone_down");
				// The landed flag keeps the landing sound to a single play.
				landed = true;
			}
		};
		Collider2DEvent.Get(gameObject).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
			if(other.tag == "Water"){
				// Order 19 draws the stone behind what is drawn above that order, so it appears to
				// sink.
				GetComponent<SpriteRenderer>().sortingOrder = 19;
				App.MgrAudio.Play("into_hot_water");
			}
		};
	}
}
