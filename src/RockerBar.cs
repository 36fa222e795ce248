/*
 * Swings a bar when the player leaves this trigger, to 60° if the player exits moving right at
 * speed 1 or more, and to 120° otherwise.
 */
using UnityEngine;

public class RockerBar : MonoBehaviour {

	/// <summary>
	/// 第一次是0.1s,所有都是0.2s
	/// </summary>
	public GameObject m_bar;

	/// <summary>
	/// Counts exits so that only the first one uses the shorter time.
	/// </summary>
	int num = 0;

	float t; // 时间
	
	void Start () {
		Collider2DEvent.Get(gameObject).Event_TriggerExit2D += delegate(GameObject go, Collider2D other) {
			if(other.tag == "Player"){
				if(num <= 0){
					t = 0.1f;
					num ++;
				}else{
					t = 0.2f;
				}
				if(other.rigidbody2D.velocity.x >= 1){
					TweenRotation.Begin(m_bar,t,Quaternion.Euler(0f,0f,60));
				}else{
					TweenRotation.Begin(m_bar,t,Quaternion.Euler(0f,0f,120));
				}
			}
		};		
	}
}
