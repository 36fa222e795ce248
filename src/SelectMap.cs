/*
 * Drives a level-select screen where each of six flag buttons loads its own level, and MapLock
 * switches the screen between a locked and an unlocked look. A press first disables every flag's
 * collider, plays the flag's press feedback, then starts a fading asynchronous load. Start indexes
 * passNum from 0 to 5, so the array needs at least six entries.
 */
using UnityEngine;

public class SelectMap : MonoBehaviour {
	public GameObject[] passNum;
	public GameObject[] m_Lock;
	public GameObject m_Mask;
	void Start(){
		App.MgrAudio.Play("funny-story_loop9",true,1f,1f);
		// Each handler is bound to a fixed index and level name, so flag 0 loads E_01 and flag 5
		// loads E_06.
		UIEventListener.Get(passNum[0]).onClick += (GameObject go) => {
			CollisionFalse(passNum[0]);
			App.MgrLevel.Load("E_01",1.2f,LoadType.LoadingCacheStreamFadeAsync);
		};
		UIEventListener.Get(passNum[1]).onClick += (GameObject go) => {
			CollisionFalse(passNum[1]);
			App.MgrLevel.Load("E_02",1.2f,LoadType.LoadingCacheStreamFadeAsync);
		};
		UIEventListener.Get(passNum[2]).onClick += (GameObject go) => {
			CollisionFalse(passNum[2]);
			App.MgrLevel.Load("E_03",1.2f,LoadType.LoadingCacheStreamFadeAsync);
		};
		UIEventListener.Get(passNum[3]).onClick += (GameObject go) => {
			CollisionFalse(passNum[3]);
			App.MgrLevel.Load("E_04",1.2f,LoadType.LoadingCacheStreamFadeAsync);
		};
		UIEventListener.Get(passNum[4]).onClick += (GameObject go) => {
			CollisionFalse(passNum[4]);
			App.MgrLevel.Load("E_05",1.2f,LoadType.LoadingCacheStreamFadeAsync);
		};
		UIEventListener.Get(passNum[5]).onClick += (GameObject go) => {
			CollisionFalse(passNum[5]);
			App.MgrLevel.Load("E_06",1.2f,LoadType.LoadingCacheStreamFadeAsync);
		};
	}
	//将旗帜未启用的碰撞体都关闭，避免封装了碰撞体组件的物体遮挡
	void CollisionFalse(GameObject pass){
		for(int i=0;i<passNum.Length;i++){
			passNum[i].collider2D.enabled = false;
		}
		// The pressed flag must carry a HeadFlag component, whose head is shaken for 0.15 seconds.
		HeadFlag m_HF = pass.GetComponent<HeadFlag>();
		m_HF.ButtonOnPress();
		App.MgrTool.TweenShake(m_HF.headAnim.gameObject,0.15f);
		App.MgrAudio.Play("stage_click",false,1f,1f);
	}
	public void MapLock(bool isLock){
		if(isLock){
			// When locked, only flags 2 and 3 get the plain HeadShow; every other flag gets
			// LockHeadShow, and the lock icons and mask are shown.
			StartCoroutine(passNum[2].GetComponent<HeadFlag>().HeadShow());
			StartCoroutine(passNum[3].GetComponent<HeadFlag>().HeadShow());
			for(int i=0;i<passNum.Length;i++){
				if(i!=2 && i!=3)
				StartCoroutine(passNum[i].GetComponent<HeadFlag>().LockHeadShow()); 
			}
			for(int i=0;i<m_Lock.Length;i++){
				m_Lock[i].SetActive(true);
			}
			m_Mask.SetActive(true);
		}else{
			for(int i=0;i<passNum.Length;i++){
				StartCoroutine(passNum[i].GetComponent<HeadFlag>().HeadShow());
			}
			for(int i=0;i<m_Lock.Length;i++){
				m_Lock[i].SetActive(false);
			}
			m_Mask.SetActive(false);
		}
	}
}
