/*
 * Pins a guide button near the screen's bottom-left corner and fades it in or out, with clicks
 * enabled only while it is shown.
 */
using UnityEngine;

public class LeftGuideButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// A depth of -camera z projects the screen corner onto the world plane z = 0.
		Vector3 copyPos = Camera.main.ScreenToWorldPoint(new Vector3(0,0,-Camera.main.transform.position.z));
		gameObject.transform.position = copyPos + new Vector3(2.2f,2f,0);
	}
	
	public void LeftGuideButtonShow(){
		TweenAlpha.Begin(gameObject,0.5f,1f);
		gameObject.collider2D.enabled = true;
	}
	
	public void LeftButtonDisappear(){
		TweenAlpha.Begin(gameObject,0.5f,0f);
		gameObject.collider2D.enabled = false;
	}
}
