/*
 * Opens a barrier door by way of a switch. A press is ignored unless the player is in
 * PlayerControl mode; otherwise it disables the switch and sends the player to a point beside it,
 * passing this object along. OpenBarDoor hides the blocking collider, slides the door and hands
 * control back after 0.8 seconds.
 */
using UnityEngine;
using System.Collections;

public class Sluice : MonoBehaviour {
	public GameObject m_Switch;
	public GameObject m_SwitchBar;
	protected Vector2 tRexPoint;
	protected T_RexControl _TRC;
	
	public GameObject barDoor;
	public GameObject m_Collder;
	
    // Use this for initialization
    void Start() {
		_TRC = GameObject.FindGameObjectWithTag("Player").GetComponent<T_RexControl>();
		// The stand point is offset from the switch, so a switch at (10, 2) gives (3.7, 1).
		tRexPoint = new Vector2(m_Switch.transform.position.x - 6.3f,m_Switch.transform.position.y - 1f);
		
		UIEventListener.Get(m_Switch).onPress += (GameObject go , bool isDown) => {
			if(isDown){
				if(_TRC._ControlMode != T_RexControl.ControlMode.PlayerControl) return;
				App.MgrAudio.Play("click_touch_cartoon",false,1f,1f);
				App.MgrTool.TweenPress(m_Switch,0.2f,1.2f);
				App.MgrTool.TweenPress(m_SwitchBar,0.2f,1.2f);
				m_Switch.collider2D.enabled = false;
				_TRC.PlayerGoToOpenSwitch(gameObject,-1,m_SwitchBar,tRexPoint);
			}
		};
    }
	
	public IEnumerator OpenBarDoor () {
		m_Collder.SetActive(false);
		App.MgrAudio.Play("sluices_close",false,1f,1f);
		TweenPosition.Begin(barDoor,0.9f,new Vector3(0f,4.5f));
		yield return new WaitForSeconds(0.8f);
		_TRC._ControlMode = T_RexControl.ControlMode.PlayerControl;
		_TRC.PlayerIdle();
	}
}
