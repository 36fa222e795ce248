/*
 * Builds a stone bridge that collapses under the T-Rex. When the player enters, the bridge takes
 * control of the player, releases the stones one by one, and then returns control after 4.5 s.
 * Each released stone hides itself when its trigger touches Terrain.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Macadam{
	public GameObject stone;
	public ParticleSystem ps;
	/// <summary>
	/// Subscribes once per call, so a second call would add a second handler.
	/// </summary>
	public void CollisionGround(){
		Collider2DEvent.Get(stone).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
			if(other.tag == "Terrain"){
				stone.SetActive(false);
			}
		};
	}
}
public class MacadamBridge : MonoBehaviour {

	public Macadam[] mdStone;

	private T_RexControl _TRC;

	public float dropGap = 0.5f;
	public float scale = 0.95f;

	void Start(){
		for(int i = 0 ; i < mdStone.Length ; i ++){
			mdStone[i].CollisionGround();
		}

		Collider2DEvent.Get(gameObject).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
			if(other.tag == "Player"){
				if(_TRC == null){
					_TRC = other.GetComponent<T_RexControl>();
				}

				// Disabling the trigger makes the collapse run only once.
				collider2D.enabled= false;
				StartCoroutine(StonesDropDisappear());
				_TRC.PlayerSystemRun();
				App.MgrTool.YieldMethod(4.5f,delegate {
					_TRC.RecoverPlayerControl();
				});
			}
		};	
	}
	
	/// <summary>
	/// With dropGap 0.5, stone i shrinks at 0.5·(i+1) s and falls at 0.5·(i+2) s.
	/// </summary>
	IEnumerator StonesDropDisappear(){
		yield return new WaitForSeconds(dropGap);
		for(int i = 0 ; i < mdStone.Length ; i ++){
			mdStone[i].stone.transform.localScale = Vector3.one * scale;
			yield return new WaitForSeconds(dropGap);
			if(i%2==0){
				// The int range gives 0 or 1, and a crack sound plays only on even indices.
				int crack = Random.Range(0,2);
				if(crack == 0){
					App.MgrAudio.MultPlay("rock_crack");
				}else if(crack == 1){
					App.MgrAudio.MultPlay("rock_creak_2");
				}

			}
			// Making the stone a trigger lets it fall through the ground, and that trigger contact
			// with Terrain deactivates it. The torque is 20–50, from an int of 2–5 times 10.
			mdStone[i].stone.collider2D.isTrigger = true;
			mdStone[i].stone.rigidbody2D.isKinematic = false;
			mdStone[i].stone.rigidbody2D.AddTorque(Random.Range(2,6)*10);
		}
	}
}
