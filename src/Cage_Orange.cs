using UnityEngine;
using System.Collections;

/// <summary>
/// Cage whose door swings open when its switch (id 0) is pulled. HookSwitch and Release are the
/// switch press and the cage sequence that the cages after it share.
/// </summary>
public class Cage_Orange : MonoBehaviour {

	public GameObject m_Switch;
	public GameObject m_SwitchBar;
	public GameObject door;
	public DinosaurAI _dinosaurAI;
	public float cameraMoveDis = 15f;

	/// <summary>The id that this cage's switch hands to T_RexControl.PlayerOpenSwitch.</summary>
	protected virtual int switchID { get { return 0; } }

	private void Start(){
		HookSwitch(gameObject,m_Switch,m_SwitchBar,switchID);
	}

	public IEnumerator OpenDoor(Vector3 cameraPos){
		return Release(_dinosaurAI,cameraPos,cameraMoveDis,DoorOpen());
	}

	IEnumerator DoorOpen(){
		App.MgrAudio.Play("metal_door_open");
		// Releasing the door to physics lets the small force and torque tip it open.
		door.rigidbody2D.isKinematic = false;
		door.rigidbody2D.AddRelativeForce(Vector3.right * 2);
		door.rigidbody2D.AddTorque(-1);
		yield return new WaitForSeconds(0.7f);
	}

	/// <summary>
	/// The switch press, as the switch cages beside it take it: ignored unless the player is in
	/// control, then a one-shot press that sends him 6.3 left of and 1 below the switch to pull
	/// the lever.
	/// </summary>
	public static void HookSwitch(GameObject cage,GameObject m_Switch,GameObject m_SwitchBar,int id){
		T_RexControl _TRC = GameObject.FindGameObjectWithTag("Player").GetComponent<T_RexControl>();
		Vector2 tRexPoint = new Vector2(m_Switch.transform.position.x - 6.3f,m_Switch.transform.position.y - 1f);

		UIEventListener.Get(m_Switch).onPress += delegate(GameObject go,bool isDown){
			if(isDown){
				if(_TRC._ControlMode != T_RexControl.ControlMode.PlayerControl) return;

				App.MgrAudio.Play("click_touch_cartoon");
				App.MgrTool.TweenPress(m_Switch,0.2f,1.2f);
				App.MgrTool.TweenPress(m_SwitchBar,0.2f,1.2f);
				m_Switch.collider2D.enabled = false;
				_TRC.PlayerGoToOpenSwitch(cage,id,m_SwitchBar,tRexPoint);
			}
		};
	}

	/// <summary>
	/// Camera follow is paused while the camera pans to the cage and open runs; the dinosaur howls
	/// and escapes, the camera pans back to cameraPos, the player howls, and 2 s later the dinosaur
	/// is destroyed and control returns.
	/// </summary>
	public static IEnumerator Release(DinosaurAI dinosaur,Vector3 cameraPos,float cameraMoveDis,IEnumerator open){
		T_RexControl _TRC = GameObject.FindGameObjectWithTag("Player").GetComponent<T_RexControl>();
		GameObject m_Camera = Camera.main.gameObject;

		m_Camera.GetComponent<FollowTarget>().isFollow = false;
		TweenPosition.Begin(m_Camera,1.5f,cameraPos + new Vector3(cameraMoveDis,0,0));

		yield return new WaitForSeconds(1.7f);

		while(open.MoveNext())
			yield return open.Current;

		dinosaur.HappyHowl(true);

		yield return new WaitForSeconds(2f);

		dinosaur.Escape();

		yield return new WaitForSeconds(1f);

		TweenPosition.Begin(m_Camera,1.5f,cameraPos);

		yield return new WaitForSeconds(1.5f);

		m_Camera.GetComponent<FollowTarget>().isFollow = true;

		_TRC.StartCoroutine(_TRC.PlayerHappyHowl());

		yield return new WaitForSeconds(2f);

		Destroy(dinosaur.gameObject);

		_TRC.RecoverPlayerControl();
	}
}
