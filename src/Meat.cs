/*
 * Shows a piece of meat that the player can tap, which sends the T-Rex to walk to it and eat.
 * MeatShow animates it into place and can make it clickable, and a tap is accepted only while the
 * player has control.
 */
using UnityEngine;
using System.Collections;

public class Meat : MonoBehaviour {

	/// <summary>
	/// 恐龙肉
	/// </summary>
	public GameObject m_Meat;

	private T_RexControl _TRC;

	private float pointA;
	private float pointB;

	void Start () {

		// Fixed x bounds around the meat, passed to PlayerGoToEatMeat.
		pointA = transform.position.x - 5.7f;
		pointB = transform.position.x + 5.6f;

		_TRC = GameObject.FindGameObjectWithTag("Player").GetComponent<T_RexControl>();
		
		UIEventListener.Get(m_Meat).onPress += delegate (GameObject go, bool isDown) {
			if(isDown){
				// Taps are ignored while the system is controlling the T-Rex.
				if(_TRC._ControlMode != T_RexControl.ControlMode.PlayerControl){
					return ;
				}
				App.MgrAudio.Play("item_click_3");
				App.MgrTool.TweenPress(m_Meat,0.2f,1.2f);
				// Disabling the collider accepts only one tap until MeatCanClick enables it again.
				m_Meat.collider2D.enabled = false;
				_TRC.PlayerGoToEatMeat(gameObject,pointA,pointB);
			}
		};
	}

	public IEnumerator MeatShow(bool canClick){
		m_Meat.GetComponent<TweenPosition>().PlayForward();
		App.MgrAudio.Play("item_jump");
		yield return new WaitForSeconds(0.5f);
		// Raising the sorting order halfway through the jump draws the meat in front of scenery
		// for the rest of it.
		m_Meat.GetComponent<SpriteRenderer>().sortingOrder = 31;
		yield return new WaitForSeconds(0.5f);
		if(canClick){
			MeatCanClick();
		}
	}

	public void MeatCanClick(){
		m_Meat.gameObject.collider2D.enabled = true;
		m_Meat.gameObject.GetComponent<TweenScale>().PlayForward();
	}
}
