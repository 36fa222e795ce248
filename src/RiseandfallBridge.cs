/*
 * Moves a lifting bridge between a lower and an upper position while carrying the T-Rex. A stay in
 * the trigger for the opposite side starts a two-second board tween. During the tween, the player
 * rides as a child of the board, the player is under system control, and the bars are rebuilt
 * every frame.
 */
using UnityEngine;

//恐龙翱翔中的桥梁机制 

public class RiseandfallBridge : MonoBehaviour {

	enum BridgePlace{
		Down,     //下桥
		Up        //上桥
	}
	/// <summary>
	/// Starts at Down, the enum default, so only up_Trigger responds at first.
	/// </summary>
	private BridgePlace _bridgePlace;

	public GameObject up_Trigger;
	public GameObject down_Trigger;

	private T_RexControl _tRC;

	public GameObject board;
	public GameObject floor;
	public float fNum;
	public GameObject[] bar = new GameObject[8];

	private bool isForm;

	void Start () {
		BarForm();

		// TriggerStay also fires for a player already inside the trigger, so the lift starts as
		// soon as the state allows it.
		Collider2DEvent.Get(up_Trigger).Event_TriggerStay2D += delegate (GameObject go, Collider2D other) {
			if(other.tag == "Player" && _bridgePlace == BridgePlace.Down){
				
				// The state is switched first so later stay events cannot start the move again.
				_bridgePlace = BridgePlace.Up;
				// Parenting the player to the board moves it along with the lift.
				other.transform.parent = board.transform;
				_tRC = other.GetComponent<T_RexControl>();
				_tRC._ControlMode = T_RexControl.ControlMode.SystemControl;
				_tRC.PlayerIdle();
				isForm = true;
				App.MgrAudio.MultPlay("bridge_change");
				// Moves the board to (0, 9.5) over 2 s, which matches the 2 s delay before control
				// returns.
				TweenPosition.Begin(board,2f,new Vector2(0,9.5f));

				App.MgrTool.YieldMethod(2,delegate {
					other.transform.parent = null;
					_tRC._ControlMode = T_RexControl.ControlMode.PlayerControl;
					// Clearing isForm stops the per-frame bar rebuild once the move ends.
					isForm = false;
				});
				return ;
			}
		};

		Collider2DEvent.Get(down_Trigger).Event_TriggerStay2D += delegate (GameObject go, Collider2D other) {
			if(other.tag == "Player" && _bridgePlace == BridgePlace.Up){

				_bridgePlace = BridgePlace.Down;
				other.transform.parent = board.transform;
				_tRC = other.GetComponent<T_RexControl>();
				_tRC._ControlMode = T_RexControl.ControlMode.SystemControl;
				_tRC.PlayerIdle();
				isForm = true;
				App.MgrAudio.MultPlay("bridge_change");
				// Moves the board back to the origin over 2 s.
				TweenPosition.Begin(board,2f,Vector2.zero);

				App.MgrTool.YieldMethod(2,delegate {
					other.transform.parent = null;
					_tRC._ControlMode = T_RexControl.ControlMode.PlayerControl;
					isForm = false;
				});
				return ;
			}
		};	
	}

	void Update(){
		if(isForm){
			BarForm();
		}
	}

	/// <summary>
	/// Example with 8 bars and a height of 4: pairs (0,1), (2,3), (4,5) and (6,7) sit 0.5, 1.5, 2.5
	/// and 3.5 below the board, tilted ±4·fNum degrees. Height is measured in local space and bars
	/// are placed in world space.
	/// </summary>
	void BarForm(){

		board.transform.localPosition = new Vector2(0,board.transform.localPosition.y);
		float height = board.transform.localPosition.y - floor.transform.localPosition.y;
		
		for(int i = 0 ; i < bar.Length ; i++){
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
