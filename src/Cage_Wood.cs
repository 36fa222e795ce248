/*
 * Drives a cage that is broken open by a rolling stone instead of a switch. When the stone reaches
 * m_Trigger, the player is taken out of idle and set to run. StoneRolling then keeps the stone
 * spinning while CageOpen pans the camera and frees the dinosaur, and the two run side by side.
 * Separate triggers on the two doors and two wooden bars each scatter their pieces when the stone
 * passes through them.
 */
using UnityEngine;
using System.Collections;

public class Cage_Wood : MonoBehaviour {

	public GameObject m_Trigger;
	public GameObject stone;

	T_RexControl _TRC;
	GameObject m_Camera;
	public DinosaurAI _dinosaurAI;

	public GameObject cageDoor_1;

	public GameObject[] door_1;

	public GameObject cageWood_1;
	public GameObject[] wood_1;

	public GameObject cageWood_2;
	public GameObject[] wood_2;

	public GameObject cageDoor_2;
	public GameObject[] door_2;

	float cameraMoveDis = 15.5f;

	
	private void Start () {

		m_Camera = Camera.main.gameObject;
			
		_TRC = GameObject.FindGameObjectWithTag ("Player").GetComponent<T_RexControl> ();

		Collider2DEvent.Get (m_Trigger).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
			if(other.gameObject == stone){
				// Each trigger disables its own collider on first contact, so every part breaks
				// only once.
				m_Trigger.collider2D.enabled = false;

				_TRC.PlayerLoseIdle();
				_TRC._MoveMode = T_RexControl.MoveMode.Run;
				_TRC.playerHand.collider2D.enabled = false;

				App.MgrAudio.Stop("rolling_stone_loop");

				StartCoroutine(StoneRolling());
				StartCoroutine(CageOpen());
			} 
		};

		Collider2DEvent.Get (cageDoor_1).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
			if(other.gameObject == stone){

				cageDoor_1.collider2D.enabled = false;

				WoodBreakAudio();

				for(int i = 0; i < door_1.Length; i++){
					door_1[i].rigidbody2D.isKinematic = false;
					// Each plank gets an x force of 100 to 190 in steps of 10, because integer
					// Random.Range excludes 20, plus 100 upward. Torque of 100 to 200 spins the
					// first plank one way and -100 to -200 spins the second the other way.
					door_1[i].rigidbody2D.AddForce(new Vector2(Random.Range(10, 20) * 10, 100));
					door_1[0].rigidbody2D.AddTorque(Random.Range(2f, 4f) * 50);
					door_1[1].rigidbody2D.AddTorque(Random.Range(-2f, -4f) * 50);
				}
			}
		};

		Collider2DEvent.Get (cageDoor_2).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
			if(other.gameObject == stone){

				cageDoor_2.collider2D.enabled = false;

				WoodBreakAudio();

				for(int i = 0; i < door_2.Length; i++){
					door_2[i].rigidbody2D.isKinematic = false;
					door_2[i].rigidbody2D.AddForce(new Vector2(Random.Range(10, 20) * 10, 100));
					door_2[0].rigidbody2D.AddTorque(Random.Range(2f, 4f) * 50);
					door_2[1].rigidbody2D.AddTorque(Random.Range(-2f, -4f) * 50);
				}
			}
		};

		Collider2DEvent.Get (cageWood_1).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
			if(other.gameObject == stone){

				cageWood_1.collider2D.enabled = false;
				
				WoodBreakAudio();
				
				// Only one piece of each bar is freed to fall. The other stays kinematic and tilts
				// over 0.2 s: to -24 degrees here and to 14 for the second bar.
				wood_1[0].rigidbody2D.isKinematic = false;
				wood_1[0].rigidbody2D.AddForce(new Vector2(Random.Range(10, 20) * 10, 100));
				wood_1[0].rigidbody2D.AddTorque(Random.Range(2f, 4f) * 50);	
		
				TweenRotation.Begin(wood_1[1], 0.2f, Quaternion.Euler(new Vector3(0, 0, -24)));
			}
		};

		Collider2DEvent.Get (cageWood_2).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
			if(other.gameObject == stone){

				cageWood_2.collider2D.enabled = false;
				
				WoodBreakAudio();
				
				wood_2[1].rigidbody2D.isKinematic = false;
				wood_2[1].rigidbody2D.AddForce(new Vector2(Random.Range(10, 20) * 10, 100));
				wood_2[1].rigidbody2D.AddTorque(Random.Range(-2f, -4f) * 50);	

				TweenRotation.Begin(wood_2[0], 0.2f, Quaternion.Euler(new Vector3(0, 0, 14)));
			}
		};
	}

	void WoodBreakAudio(){
		// Integer Random.Range(1, 3) yields 1 or 2, so either wood_crash_1 or wood_crash_2 plays.
		App.MgrAudio.MultPlay("wood_crash_" + Random.Range(1, 3));
	}

	IEnumerator StoneRolling(){

		// With drag at 0, the stone gets 19 torque kicks of -400 spaced 0.1 s apart, about 1.9 s
		// of spin, before drag 5 brakes it.
		stone.rigidbody2D.drag = 0f;

		int t = 0;

		while(t < 19){
			t++;
			stone.rigidbody2D.AddTorque(-400);
			yield return new WaitForSeconds(0.1f);
		}

		stone.rigidbody2D.drag = 5f;

		//避免卡住树干
		stone.gameObject.tag = "Untagged";
		stone.gameObject.layer = 21;
	}

	IEnumerator  CageOpen(){

		// The camera position is captured here rather than passed in. The pan goes 15.5 to the
		// right and returns here: 3 s to the howl, 2.5 s to the escape, 1 s plus 1.5 s for the
		// return, then 2 s to the destroy, about 10 s in all.
		Vector3 cameraPos = m_Camera.transform.position;

		m_Camera.GetComponent<FollowTarget>().isFollow = false;
		TweenPosition.Begin(m_Camera, 1.5f, cameraPos + new Vector3(cameraMoveDis, 0, 0));

		yield return new WaitForSeconds(3f);

		_dinosaurAI.HappyHowl(true);

		yield return new WaitForSeconds(2.5f);
		
		_dinosaurAI.Escape();

		yield return new WaitForSeconds(1f);

		TweenPosition.Begin(m_Camera, 1.5f, cameraPos);

		yield return new WaitForSeconds(1.5f);

		m_Camera.GetComponent<FollowTarget>().isFollow = true;

		StartCoroutine(_TRC.PlayerHappyHowl());

		yield return new WaitForSeconds(2f);

		Destroy(_dinosaurAI.gameObject);
		
		_TRC.RecoverPlayerControl();
	}

}
