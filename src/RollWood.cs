/*
 * Sets up a log obstacle in two stages. The jump trigger launches the T-Rex and caches its
 * controller, then the kick trigger makes it kick and knocks the logs loose. The logs fade out and
 * are destroyed 2 s after they scatter.
 */
using UnityEngine;
using System.Collections;

public class RollWood : MonoBehaviour {

	/// <summary>
	/// 木头：0顶起来木棒（上部分）；1顶起来木棒（中间那个）；2顶起来木棒（下部分）
	/// </summary>
	public GameObject jumpTrigger;
	public GameObject kickTrigger;
	private T_RexControl _TRC;
	public GameObject[] wood;

	void Start () {
		Collider2DEvent.Get(jumpTrigger).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
			if(other.tag == "Player"){
				// The cached controller is also used by the kick trigger, so the jump trigger must
				// fire first.
				_TRC = other.transform.GetComponent<T_RexControl>();
				// Each trigger disables its own collider so it fires only once.
				jumpTrigger.collider2D.enabled = false;
				StartCoroutine(_TRC.PlayerJump(new Vector2(10,13),0.65f));
			}
		};
		Collider2DEvent.Get(kickTrigger).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
			if(other.tag == "Player"){
				kickTrigger.collider2D.enabled = false;
				StartCoroutine(_TRC.PlayerKick());
				StartCoroutine(KickWoodOut());

			}
		};		
	}

	IEnumerator KickWoodOut(){

		// The 0.8 s wait lets the kick animation reach contact before the logs move.
		yield return new WaitForSeconds(0.8f);
		App.MgrAudio.Play("wood_crash_3");
		// Only wood[0] is switched to dynamic here, so forces on wood[1] and wood[2] move them
		// only if they are already dynamic. The int ranges exclude their upper bound, so wood[0]'s
		// x force is from -50 to -41.
		wood[0].rigidbody2D.isKinematic = false;
		wood[0].rigidbody2D.AddForce(new Vector2(Random.Range(-50,-40),10));
		wood[0].rigidbody2D.AddTorque(Random.Range(3,8));
		wood[1].rigidbody2D.AddForce(new Vector2(Random.Range(-30,-20),40));
		wood[1].rigidbody2D.AddTorque(Random.Range(3,8));
		wood[2].rigidbody2D.AddForce(new Vector2(Random.Range(-20,-10),10));
		wood[2].rigidbody2D.AddTorque(Random.Range(3,8));

		yield return new WaitForSeconds(2);
		// Each log fades over 1 s and is destroyed at the end of that fade.
		for(int i = 0 ; i < wood.Length ; i++){
			TweenAlpha.Begin(wood[i],1,0);
			Destroy(wood[i],1);
		}
	}
}
