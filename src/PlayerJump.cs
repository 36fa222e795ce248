/*
 * Launches the T-Rex with a set velocity and time when it enters this trigger, depending on which
 * way it is moving.
 */
using UnityEngine;

public class PlayerJump : MonoBehaviour {

	public enum JumpDirection{
		Left,        //接受左向速度的玩家（方向为从右往左）
		Right,       //接受右向速度的玩家（方向为从左往右）
		Twoway       //双向
	}
	public JumpDirection _jumpDirection = JumpDirection.Right;

	/// <summary>
	/// The launch velocity for rightward movement. Twoway negates x when the player is heading
	/// left.
	/// </summary>
	public Vector2 velocity;
	public float time;

	private T_RexControl _TRC;

	void Start () {
		Collider2DEvent.Get(gameObject).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
			if(other.tag == "Player"){
				if(_TRC == null){
					// The player controller is cached on the first entry and reused after that.
					_TRC = other.transform.GetComponent<T_RexControl>();
				}
				switch (_jumpDirection){
					case JumpDirection.Right:
						// A speed threshold of 1 means a standing or slow player does not jump.
						if(other.rigidbody2D.velocity.x > 1f){
							// The coroutine runs on this component, so it stops if this object is
							// deactivated.
							StartCoroutine(_TRC.PlayerJump(velocity , time));
						}
						break;
						
					case JumpDirection.Left:
						if(other.rigidbody2D.velocity.x < -1f){
							StartCoroutine(_TRC.PlayerJump(velocity , time));
						}
						break;
						
					case JumpDirection.Twoway:
						// Twoway uses the controller's move direction instead of velocity, so it
						// jumps in either direction with no speed threshold.
						if(_TRC._MoveDirection == T_RexControl.MoveDirection.Left){
							StartCoroutine(_TRC.PlayerJump(new Vector2(-velocity.x , velocity.y) , time));
						}else{
							StartCoroutine(_TRC.PlayerJump(new Vector2(velocity.x , velocity.y) , time));
						}
						break;
				}
			}
		};	
	}
}
