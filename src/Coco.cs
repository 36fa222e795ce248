/*
 * Handles a coconut that bounces off the player's head and starts the player's head-hit coroutine.
 * After hitting the player's body it falls away and hides. An optional trigger plays a landing
 * sound on terrain.
 */
using UnityEngine;

public class Coco : MonoBehaviour {

	public GameObject m_Trigger;

	void Start () {

		Collider2DEvent.Get (gameObject).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
			if(other.name == "HeadTrigger"){
				//打过头顶后标记椰子
				name = "CocoY";

				gameObject.rigidbody2D.AddForce(new Vector2(2, 3));

				App.MgrAudio.MultPlay("ball_hit");

				StartCoroutine(other.GetComponentInParent<T_RexControl>().PlayerHitHead());
			}
		};

		Collider2DEvent.Get (gameObject).Event_ColliderEnter2D += delegate(GameObject go, Collision2D other) {
			if(other.gameObject.tag == "Player"){

				App.MgrAudio.MultPlay("ball_hit");

				// With its collider off, the coconut falls through everything; at sorting order
				// 150 it draws in front, and it is hidden 3 s later.
				gameObject.collider2D.enabled = false;
				gameObject.GetComponent<SpriteRenderer>().sortingOrder = 150;
				gameObject.rigidbody2D.AddForce( new Vector2(Random.Range(2, 4), Random.Range(2, 4)));

				if(m_Trigger != null)
				m_Trigger.SetActive(false);

				App.MgrTool.YieldMethod(3f,delegate () {
					gameObject.SetActive(false);
				});
			}
		};

		// Without m_Trigger, the landing setup is skipped. Otherwise IgnoreCollision keeps
		// HeadTrigger and m_Trigger from registering each other.
		if(m_Trigger == null) return;

		Physics2D.IgnoreCollision(m_Trigger.collider2D, GameObject.Find("HeadTrigger").collider2D);

		Collider2DEvent.Get (m_Trigger).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
			if(other.tag == "Terrain"){
				App.MgrAudio.MultPlay("fall_down");
			}
		};

	}


}
