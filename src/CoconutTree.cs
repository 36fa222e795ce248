/*
 * Drops the tree's coconuts one by one the first time the player's head touches it.
 */
using UnityEngine;
using System.Collections;

public class CoconutTree : MonoBehaviour {

	public GameObject[] cocos;

	void Start () {
		
		Collider2DEvent.Get (gameObject).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
			if(other.tag == "PlayerHead"){
			
				StartCoroutine(FruitDrop());
				
				gameObject.collider2D.enabled = false;
			}
		};
	}

	IEnumerator FruitDrop(){

		int i = 0;

		while(i < cocos.Length){

			// Each coconut is unparented and made non-kinematic so gravity takes it, with 0 to 0.8
			// s between drops.
			cocos[i].transform.SetParent(null);
			
			cocos[i].rigidbody2D.isKinematic = false;
			
			App.MgrAudio.MultPlay("woosh_appear_" + Random.Range(1, 3));
			
			yield return new WaitForSeconds(Random.Range(0, 0.8f));

			i++;
		}
	}
}
