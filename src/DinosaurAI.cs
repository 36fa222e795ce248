/*
 * Drives a dinosaur's Spine animation, its howls and its escape. Player contact with
 * showSpineTrigger enables the skeleton and starts Idle every 4 s. Entering howlTrigger swaps that
 * for Howl every 7 s, and leaving it restores Idle after 2 s. The cage scripts call HappyHowl and
 * Escape, after which FixedUpdate applies the stored velocity every physics step.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DinosaurAnimation{
	public string idle_1;
	public string idle_2;
	public string idle_3;
	public string howl;
	public string run;	
	public string runPrepare;
}

public class DinosaurAI : MonoBehaviour {

	public SkeletonAnimation _sA;
	public DinosaurAnimation _dAnimation;

	public enum DinosaurKind {Protoceratops, Pterosauria, Chasmosaurus, Pachycephalosaurus, Stegosaurus, Ankylosaurus, Diplodocus}
	public DinosaurKind _dinosaurKind = DinosaurKind.Protoceratops;
	public float moveSpeed = 4f;

	Vector2 dVelocity;
	bool isEscape = false;

	public GameObject showSpineTrigger;
	public GameObject howlTrigger;
	public ParticleSystem m_Particle;
	public float howlDelay;
	public string[] howlVoice;
	bool howling = false;

	void Start () {
		
		Collider2DEvent.Get (showSpineTrigger).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
			if(other.tag == "Player"){
				showSpineTrigger.SetActive(false);
				_sA.enabled = true;
				InvokeRepeating("Idle", 0f, 4f);
			}
		};

		Collider2DEvent.Get (howlTrigger).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
			if(other.tag == "Player"){
				CancelInvoke("Idle");
				InvokeRepeating("Howl", 0f, 7f);
			}
		};

		Collider2DEvent.Get (howlTrigger).Event_TriggerExit2D += delegate(GameObject go, Collider2D other) {
			if(other.tag == "Player"){
				CancelInvoke("Howl");
				InvokeRepeating("Idle", 2f, 4f);
				
			}
		};
	}

	void FixedUpdate () {
		if(isEscape == true){
			// Velocity is overwritten every physics step, so the body keeps dVelocity whatever
			// gravity or contacts do.
			rigidbody2D.velocity = dVelocity;
		}
	}

	void Idle(){
		// Integer Random.Range(1, 4) gives 1, 2 or 3. Case 1 only queues looping idle_1; cases 2
		// and 3 play idle_2 or idle_3 once before it.
		int i = Random.Range(1, 4);
		switch (i){
			case 1:
				_sA.state.AddAnimation(0,_dAnimation.idle_1, true, 0);
				break;
			case 2:
				_sA.state.AddAnimation(0, _dAnimation.idle_2, false, 0);
				_sA.state.AddAnimation(0,_dAnimation.idle_1, true, 0);
				break;
			case 3:
				_sA.state.AddAnimation(0, _dAnimation.idle_3, false, 0);
				_sA.state.AddAnimation(0,_dAnimation.idle_1, true, 0);
				break;
		}
	}
	
	void Howl(){
		
		// SetAnimation cuts in at once and the voice follows howlDelay seconds later; idle_3 and
		// then looping idle_1 are queued behind.
		_sA.state.SetAnimation(0,_dAnimation.howl, false);

		App.MgrTool.YieldMethod(howlDelay,delegate () {
			App.MgrAudio.RandomPlay(howlVoice, false);
		});

		_sA.state.AddAnimation(0,_dAnimation.idle_3, false, 0);
		_sA.state.AddAnimation(0,_dAnimation.idle_1, true, 0);
	}

	public void HappyHowl(bool showPar = true){
		
		CancelInvoke("Idle");

		if(showPar){
			m_Particle.Play();
			App.MgrAudio.MultPlay("milestone_1");
		}

		_sA.state.SetAnimation(0,_dAnimation.howl, false);

		App.MgrTool.YieldMethod(howlDelay,delegate () {
			App.MgrAudio.RandomPlay(howlVoice, false);
		});

		_sA.state.AddAnimation(0,_dAnimation.idle_1, true, 0);
	}

	public void Escape(){
		
		_sA.loop = true;

		CancelInvoke("Idle");

		// Unparenting lets the dinosaur move in world space, free of its parent's transform.
		gameObject.transform.parent = null;
		
		if(_dinosaurKind == DinosaurKind.Pterosauria){

			_sA.AnimationName = _dAnimation.runPrepare;
			// The x velocity is mirrored from facing: a localScale.x of 1 gives (-3, 2). This
			// rises to (-5, 4) after 0.6 s, when the run animation and wing sound start.
			dVelocity = new Vector2(3 * (-1 * gameObject.transform.localScale.x), 2);

			App.MgrTool.YieldMethod(0.6f, delegate () {

				_sA.AnimationName = _dAnimation.run;
				dVelocity = new Vector2(5 * (-1 * gameObject.transform.localScale.x), 4);

				StartCoroutine(WingVoice());
			});

		}else{
			_sA.AnimationName = _dAnimation.run;
			// Ground dinosaurs keep the vertical velocity they had at this moment, since
			// FixedUpdate reapplies it unchanged.
			dVelocity = new Vector2(moveSpeed, rigidbody2D.velocity.y);
		}

		isEscape = true;
	}

	IEnumerator WingVoice(){
		App.MgrAudio.Play("petrosaurs_wing_loop", true, 1f, 0.9f);
		yield return new WaitForSeconds(3f);
		App.MgrAudio.Stop("petrosaurs_wing_loop");
	}
}
