using UnityEngine;
using System.Collections;

/// <summary>
/// Cage on a hoist (switch id 602): the hoist raises its board to boardUpY over upTime, the
/// scissor bars re-formed every frame while it moves, and the dinosaur escapes.
/// </summary>
public class Cage_Hoist : Hoist {

	public GameObject m_Switch;
	public GameObject m_SwitchBar;
	public DinosaurAI _dinosaurAI;
	public float cameraMoveDis = 15f;
	public float boardUpY = 5f;
	public float upTime = 2f;

	protected virtual int switchID { get { return 602; } }

	private void Start(){
		Cage_Orange.HookSwitch(gameObject,m_Switch,m_SwitchBar,switchID);
	}

	public IEnumerator CageOpen(Vector3 cameraPos){
		return Cage_Orange.Release(_dinosaurAI,cameraPos,cameraMoveDis,BoardUp());
	}

	IEnumerator BoardUp(){
		isForm = true;
		TweenPosition.Begin(board,upTime,new Vector2(0,boardUpY));
		App.MgrAudio.Play("machine-move-loop",true,0.5f,0.65f);

		yield return new WaitForSeconds(upTime);

		App.MgrAudio.Stop("machine-move-loop");
		App.MgrAudio.Play("machine-move-end",false,0.5f,1f);
		isForm = false;
	}

	void Update(){
		if(isForm){
			BarForm();
		}
	}
}
