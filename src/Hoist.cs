/*
 * Positions a set of bars between a moving board and a lower board so they follow the gap between
 * them, for derived classes to call. Bars are placed in pairs at the same height, with opposite
 * tilts that grow with the gap.
 */
using UnityEngine;

public class Hoist : MonoBehaviour {
	public GameObject board;
	public GameObject downBoard;
	public float fNum;
	public GameObject[] bar;
	
	protected bool isForm;

	/// <summary>
	/// Pins the board to local x 0, then measures height in local space but places bars in world
	/// space. Example: 8 bars and a height of 4 put bars 0 and 1 at 0.5 below the board, and bars 2
	/// and 3 at 1.5 below.
	/// </summary>
	protected void BarForm(){
		board.transform.localPosition = new Vector2(0,board.transform.localPosition.y);
		float height = board.transform.localPosition.y - downBoard.transform.localPosition.y;
		
		for(int i = 0 ; i < bar.Length ; i++){
			// Even bars use (i+1) and odd bars use i, so each pair shares one height. The opposite
			// angles make each pair cross.
			if(i%2==0){
				bar[i].transform.position =new Vector2(bar[i].transform.position.x,board.transform.position.y - height*(i+1)/bar.Length); 
				bar[i].transform.rotation = Quaternion.Euler(0,0,-height*fNum);
			}else{
				bar[i].transform.position =new Vector2(bar[i].transform.position.x,board.transform.position.y - height*(i)/bar.Length); 
				bar[i].transform.rotation = Quaternion.Euler(0,0,height*fNum);
			}
		}
	}
}
