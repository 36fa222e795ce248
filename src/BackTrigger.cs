/*
 * When an object tagged PlayerHead enters this trigger, it turns off this trigger and the bridge
 * trigger, tweens the bridge back to zero rotation and moves the big stone to a fixed local
 * position.
 */
using UnityEngine;


public class BackTrigger : MonoBehaviour {

	public GameObject bridgeTrigger;
	public GameObject bridge;
	public GameObject bigStone;
	
	void Start ()
	{
		Collider2DEvent.Get(gameObject).Event_TriggerEnter2D += (go,other) =>
		{
			if(other.tag == "PlayerHead")
			{
				gameObject.collider2D.enabled = false;
				bridgeTrigger.collider2D.enabled = false;
				TweenRotation.Begin(bridge, 0.4f, Quaternion.identity);
				bigStone.transform.localPosition = new Vector2(-0.25f,-5f);
			}
		};
	}
}
