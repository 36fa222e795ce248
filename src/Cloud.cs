/*
 * Scrolls the object horizontally at speed units per second and wraps it to the opposite edge once
 * it passes leftPositionX or rightPositionX.
 */
using UnityEngine;

public class Cloud : MonoBehaviour {

	public enum MoveDirection { Left, Right }
	public MoveDirection _moveDirection =  MoveDirection.Left;
	public int leftPositionX = -20;
	public int rightPositionX = 20;
	public float speed = 0.3f;

	void Update () {

		if(_moveDirection == MoveDirection.Left){
			// With the defaults, a cloud crosses the 40 units in about 133 s before jumping back
			// to x 20.
			if(transform.position.x <= leftPositionX){
				transform.position = new Vector3(rightPositionX, transform.position.y, transform.position.z);
			}else{
				transform.position += new Vector3(-Time.deltaTime * speed,0,0);
			}
		}else{
			if(transform.position.x >= rightPositionX){
				transform.position = new Vector3(leftPositionX, transform.position.y, transform.position.z);
			}else{
				transform.position += new Vector3(Time.deltaTime * speed, 0,0);
			}
		}
	}


}
