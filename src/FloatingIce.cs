/*
 * While the player touches the ice, obj is freed to physics with a splash sound. When the player
 * leaves, obj is frozen again and snapped back to local y 1.
 */
using UnityEngine;

public class FloatingIce : MonoBehaviour {

	public GameObject obj;

	void Start () {

		Collider2DEvent.Get (gameObject).Event_ColliderEnter2D += delegate(GameObject go, Collision2D other) {
			if(other.gameObject.tag == "Player"){
				App.MgrAudio.MultPlay("into_water");
				obj.rigidbody2D.isKinematic = false;
			}
		};

		Collider2DEvent.Get (gameObject).Event_ColliderExit2D += delegate(GameObject go, Collision2D other) {
			if(other.gameObject.tag == "Player"){
				obj.rigidbody2D.isKinematic = true;
				obj.transform.localPosition = new Vector2(obj.transform.localPosition.x, 1f);
				
			}
		};
	}

}
