/*
 * After a 3 second delay in a non-free scene, asks the unlock manager whether the scene may
 * continue. If it says no, the T-Rex goes to its losing idle.
 */
using UnityEngine;

public class MS_EXP : MgrScene {

	public bool isFree;
	private T_RexControl _t_RexControl;

	void Start(){

		_t_RexControl = GameObject.Find("T-Rex").GetComponent<T_RexControl>();
		
		App.MgrTool.YieldMethod(3,delegate {
			if(isFree){
				return ;
			}else{
				// The callback restores player control. A false return puts the player into
				// PlayerLoseIdle.
				if(!App.MgrUnlock.CheckUnlock(delegate{_t_RexControl.RecoverPlayerControl();})){
					_t_RexControl.PlayerLoseIdle();
				}
			}
		});
	}
}
