/*
 * Runs the level ending: music starts on load, the left trigger sets the player running and swaps
 * the music, and the right trigger makes the player howl and loads Title 4.1 s later.
 */
using UnityEngine;

public class Destination : MonoBehaviour {

	public GameObject leftTrigger;
	public GameObject rightTrigger;

	T_RexControl _tRC;

	void Start () {
		
	
		App.MgrAudio.Play("156_loop15_funny-story_0025", true, 0.5f);

		Collider2DEvent.Get (leftTrigger).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
			if(other.tag == "Player"){
				_tRC = other.GetComponent<T_RexControl>();
				_tRC.PlayerSystemRun();	

				App.MgrAudio.Stop("156_loop15_funny-story_0025");

				App.MgrAudio.Play("loop2_funny-story", true, 0.5f);
			}
		};

		Collider2DEvent.Get (rightTrigger).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
			if(other.tag == "Player"){

				// _tRC is set only by the left trigger, so the player must pass that trigger
				// first.
				StartCoroutine(_tRC.PlayerHappyHowl());

				App.MgrTool.YieldMethod(2.2f,delegate () {
					_tRC.PlayerSystemRun();
				});

				App.MgrLevel.Load("Title", 4.1f,LoadType.LoadingCacheStreamFadeAsync);
			}
		};
	}


}
