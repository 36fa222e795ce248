/*
 * Opens a cage with two lock tweens and a physics door once the player presses the switch. Start
 * wires the press to T_RexControl.PlayerGoToOpenSwitch, passing this object, the number 501, the
 * switch bar and a target point. CageOpen is the timed sequence that pans the camera by
 * cameraMoveDis, plays the locks, drops the door, lets the dinosaur escape and finally restores
 * player control.
 */
using UnityEngine;
using System.Collections;

public class Cage_Yellow : MonoBehaviour {

	public GameObject m_Switch;
	public GameObject m_SwitchBar;
	Vector2 tRexPoint;

	T_RexControl _TRC;
	GameObject m_Camera;

	public GameObject door;
	public DinosaurAI _dinosaurAI;
	public TweenPosition lockTween_1;
	public TweenPosition lockTween_2;

	public float cameraMoveDis = 15f;


	private void Start () {
		
		_TRC = GameObject.FindGameObjectWithTag ("Player").GetComponent<T_RexControl> ();
		
		// The point sits 6.3 left of and 1 below the switch; for example, a switch at (0, 0) gives
		// (-6.3, -1).
		tRexPoint = new Vector2 (m_Switch.transform.position.x - 6.3f, m_Switch.transform.position.y - 1f);
		
		m_Camera = Camera.main.gameObject;
		
		UIEventListener.Get (m_Switch).onPress += delegate(GameObject go, bool isDown) {
			if(isDown){
				
				if(_TRC._ControlMode != T_RexControl.ControlMode.PlayerControl) return;
				
				App.MgrAudio.Play("click_touch_cartoon");

				App.MgrTool.TweenPress(m_Switch, 0.2f, 1.2f);
				App.MgrTool.TweenPress(m_SwitchBar, 0.2f, 1.2f);

				m_Switch.collider2D.enabled = false;
				_TRC.PlayerGoToOpenSwitch(gameObject, 501, m_SwitchBar, tRexPoint);
			}
		};
	}

	public IEnumerator CageOpen(Vector3 cameraPos){

		m_Camera.GetComponent<FollowTarget>().isFollow = false;
		TweenPosition.Begin(m_Camera, 1.5f, cameraPos + new Vector3(cameraMoveDis, 0, 0));

		yield return new WaitForSeconds(1.7f);

		App.MgrAudio.Play("metal_door_open");

		yield return new WaitForSeconds(0.3f);

		_dinosaurAI.HappyHowl(true);

		yield return new WaitForSeconds(1.3f);
		
		// The locks start 3.3 s into the sequence, 0.5 s before the door is freed to physics. The
		// whole run lasts about 9 s.
		lockTween_1.PlayForward();
		lockTween_2.PlayForward();

		yield return new WaitForSeconds(0.5f);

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
