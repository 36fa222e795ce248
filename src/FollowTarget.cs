/*
 * Makes the object track target with a deviation offset, can clamp it inside a border box, and
 * draws the main camera's view outline every frame.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour {

	public bool isFollow = true;
	public Transform target;  
	public Vector2 deviation;
	public bool borderLimit = false;
	public Vector2 maxBorder;
	public Vector2 minBorder;


	void LateUpdate () {
		// This runs in LateUpdate, so the target has already moved this frame, and z is left
		// unchanged. The clamping below applies even with isFollow off, so the cage scripts'
		// camera tweens are clamped too.
		if(isFollow == true){
			if(target != null){
				transform.position = new Vector3(target.position.x + deviation.x, target.position.y + deviation.y, transform.position.z);
			}
		}

		if(borderLimit){

			if( transform.position.x <= minBorder.x){
				transform.position = new Vector3(minBorder.x, transform.position.y, transform.position.z);
			}else if(transform.position.x >= maxBorder.x){
				transform.position = new Vector3(maxBorder.x, transform.position.y, transform.position.z);
			}
			
			if( transform.position.y >= maxBorder.y){
				transform.position = new Vector3(transform.position.x, maxBorder.y, transform.position.z);
			}else if(transform.position.y <= minBorder.y){
				transform.position = new Vector3(transform.position.x, minBorder.y, transform.position.z);
			}
		}

		DrawLine();
	}

	void DrawLine(){
		// Screen corners projected 10 units deep outline the main camera's view. Debug.DrawLine
		// shows only in the editor.
		Vector2 a = Camera.main.ScreenToWorldPoint ( new Vector3(0, 0, 10));
		Vector2 b = Camera.main.ScreenToWorldPoint ( new Vector3(0, Screen.height, 10));
		Vector2 c = Camera.main.ScreenToWorldPoint ( new Vector3(Screen.width, 0, 10));
		Vector2 d = Camera.main.ScreenToWorldPoint ( new Vector3(Screen.width, Screen.height, 10));
		
		Debug.DrawLine (a, b);
		Debug.DrawLine (a, c);
		Debug.DrawLine (b, d);
		Debug.DrawLine (c, d);
	}
}
