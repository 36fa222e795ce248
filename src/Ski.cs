/*
 * Runs a skiing section through four trigger zones that hand control to each other by enabling and
 * disabling colliders. The start zone starts the player's skiing coroutine and arms the end zone.
 * The two terrain zones alternate: entering haveTrigger makes the terrain solid, and entering
 * noneTrigger turns it back into a trigger. The end zone restores the starting layout, so the
 * section can be entered again.
 */
using UnityEngine;

public class Ski : MonoBehaviour {
	//角色
	private T_RexControl _TRC;
	//触发粒子组
	public GameObject haveTrigger;
	public GameObject noneTrigger;
	public GameObject endTrigger;
	//地形
	public GameObject terrain;
	
	
    void Start() {
		//触发启动滑雪
		Collider2DEvent.Get(gameObject).Event_TriggerEnter2D += (GameObject go , Collider2D other) => {
			if(other.tag == "Player"){
				_TRC = other.GetComponent<T_RexControl>();
				// Turned off so the player can't start skiing a second time while already on the
				// run.
				gameObject.collider2D.enabled = false;
				endTrigger.collider2D.enabled = true;
				StartCoroutine(_TRC.PlayerSkiing());
			}
		};
		//地形接触关闭空闲状态触发粒子
		Collider2DEvent.Get(haveTrigger).Event_TriggerEnter2D += (GameObject go , Collider2D other) => {
			if(other.tag == "Player"){
				haveTrigger.collider2D.enabled = false;
				noneTrigger.collider2D.enabled = true;
				terrain.collider2D.isTrigger = false;
			}
		};
		//地形离开开启空闲状态触发粒子
		Collider2DEvent.Get(noneTrigger).Event_TriggerEnter2D += (GameObject go , Collider2D other) => {
			if(other.tag == "Player"){
				noneTrigger.collider2D.enabled = false;
				haveTrigger.collider2D.enabled = true;
				terrain.collider2D.isTrigger = true;
			}
		};
		//退出滑雪
		Collider2DEvent.Get(endTrigger).Event_TriggerEnter2D += (GameObject go , Collider2D other) => {
			if(other.tag == "Player"){
				endTrigger.collider2D.enabled = false;
				gameObject.collider2D.enabled = true;
				terrain.collider2D.isTrigger = true;
				noneTrigger.collider2D.enabled = false;
				haveTrigger.collider2D.enabled = true;
			}
		};
    }
}
