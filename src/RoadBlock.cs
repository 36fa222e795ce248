/*
 * Makes a bone roadblock that the player knocks twice. The first hit nudges it, and the second
 * sends it flying, spinning and then destroyed.
 */
using UnityEngine;

public class RoadBlock : MonoBehaviour {

	int num=0; 
	int d = 1; // 方向
	
	void Start () {
		Collider2DEvent.Get(gameObject).Event_ColliderEnter2D += delegate(GameObject go, Collision2D other) {
			if(other.gameObject.tag == "Player"){
				App.MgrAudio.MultPlay("bone_touch");
				// d keeps its last value when the player's speed is between -1 and 1.
				if(other.rigidbody.velocity.x > 1f){
					d = 1;
				}else if(other.rigidbody.velocity.x < -1f){
					d = -1;
				}
				if(num == 0){
					num++;
					// The first hit gives a small push of (2d, 3).
					rigidbody2D.AddForce(new Vector2(2*d,3));
				}else{
					gameObject.collider2D.enabled = false;
					gameObject.GetComponent<SpriteRenderer>().sortingOrder = 150;
					// The y force is an int of 2 or 3. The torque for d = 1 is from -110 to -220,
					// a backward spin.
					rigidbody2D.AddForce(new Vector2(Random.Range(2.6f*d,4f*d),Random.Range(2,4)));
					rigidbody2D.AddTorque(-Random.Range(2.2f,4.4f)*d*50);
					// Sorting order 150 draws it in front while it flies off, and it is removed
					// after 3 s.
					Destroy(gameObject,3);
				}
			}
		};		
	}
}
