/*
 * Draws a rope as a line through this object's direct child transforms, updating the positions
 * every frame. The rope can detach its last link and fade out before destroying itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MyRope : MonoBehaviour {

	private LineRenderer lineRend;
	public List<Transform> chains;
	
	public float width = 0.3f;
	public int order = 40;

	void Start () {
		lineRend = GetComponent<LineRenderer>();
		RopeCreate();
	}
	
	void RopeCreate(){
		chains = new List<Transform>();
		// Children are added in hierarchy order, which sets the vertex order of the line.
		foreach(Transform chainTransform in transform){
			chains.Add(chainTransform);
		}
		
		lineRend.renderer.sortingOrder = order;
		
		lineRend.SetWidth(width,width);
		// The vertex count is fixed here, so children added later are not drawn.
		lineRend.SetVertexCount(chains.Count);
	}
	
	void Update () {
		for(int i = 0 ; i < chains.Count ; i ++){
			lineRend.SetPosition(i,chains[i].position);
		}
	}
	
	public IEnumerator RopeDisappear(){
		// Freeing the last link's hinge lets the rope drop from that end.
		HingeJoint2D hj = chains[chains.Count-1].GetComponent<HingeJoint2D>();
		hj.connectedBody = null;
		hj.enabled = false;

		float alpha = 1;
		// Alpha drops by 0.1 every 0.1 s, a fade of about one second.
		while(alpha > 0){
			alpha -= 0.1f;
			lineRend.SetColors(new Color(0.5f,0.5f,0.5f,alpha),new Color(0.5f,0.5f,0.5f,alpha));
			yield return new WaitForSeconds(0.1f);
		}

		// The LineRenderer is on this object, so this destroys the rope and its chain children.
		Destroy(lineRend.gameObject);
	}
}
