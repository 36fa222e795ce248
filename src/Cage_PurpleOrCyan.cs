/*
 * Moves the rope and cage into place, knocks the door loose and lets the dinosaur run off once the
 * player presses the switch. Start wires the switch press, which hands off to
 * T_RexControl.PlayerGoToOpenSwitch with this object, the switch bar and a target point. CageDown
 * is the timed sequence that pans the camera away and back, releases the dinosaur, and ends by
 * destroying it and giving control back to the player.
 */
using UnityEngine;
using System.Collections;

public class Cage_PurpleOrCyan : MonoBehaviour {

	public GameObject m_Switch;
	public GameObject m_SwitchBar;
	Vector2 tRexPoint;

	T_RexControl _TRC;
	GameObject m_Camera;
	public GameObject cage;
	public GameObject rope;
	public GameObject door;
	public DinosaurAI _dinosaurAI;

	float cameraMoveDis = 14f;
	public float cageDownDis = -1.95f;

	private void Start () {

		_TRC = GameObject.FindGameObjectWithTag ("Player").GetComponent<T_RexControl> ();
	
		// The point sits 6.3 left of and 1 below the switch; for example, a switch at (10, 3)
		// gives (3.7, 2).
		tRexPoint = new Vector2 (m_Switch.transform.position.x - 6.3f, m_Switch.transform.position.y - 1f);
	
		m_Camera = Camera.main.gameObject;
	
		UIEventListener.Get (m_Switch).onPress += delegate(GameObject go, bool isDown) {
			if(isDown){

				// Presses are ignored unless the player is in control, so the cage sequence
				// cannot be started twice or mid-action.
				if(_TRC._ControlMode != T_RexControl.ControlMode.PlayerControl) return;

				App.MgrAudio.Play("click_touch_cartoon");
				App.MgrTool.TweenPress(m_Switch, 0.2f, 1.2f);
				App.MgrTool.TweenPress(m_SwitchBar, 0.2f, 1.2f);
				// With its collider off, the switch answers only one press.
				m_Switch.collider2D.enabled = false;
				_TRC.PlayerGoToOpenSwitch(gameObject, 1, m_SwitchBar, tRexPoint);
			}
		};

	}
	
	public IEnumerator CageDown(Vector3 cameraPos){

		// Following is switched off first, or FollowTarget would overwrite the tweened camera
		// position each frame. The whole sequence lasts about 9 s (1.7 + 0.3 + 1.8 + 0.7 + 1 + 1.5
		// + 2) before control comes back.
		m_Camera.GetComponent<FollowTarget>().isFollow = false;
		TweenPosition.Begin(m_Camera, 1.5f, cameraPos + new Vector3(cameraMoveDis, 0, 0));

		yield return new WaitForSeconds(1.7f);

		if(rope != null){
			TweenScale.Begin(rope, 2f, new Vector2(1, 7.5f));
		}

		TweenPosition.Begin(cage, 2f, new Vector2(cage.transform.localPosition.x, cageDownDis));

		App.MgrAudio.Play("metal_door_open");

		yield return new WaitForSeconds(0.3f);

		_dinosaurAI.HappyHowl(true);

		yield return new WaitForSeconds(1.8f);
		
		// A non-kinematic door is handed to physics, so the small push and negative torque tip it
		// open.
		door.rigidbody2D.isKinematic = false;
		door.rigidbody2D.AddRelativeForce(Vector3.right * 2);
		door.rigidbody2D.AddTorque(-1);

		yield return new WaitForSeconds(0.7f);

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
