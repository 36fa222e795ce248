/*
 * Plays the intro logo sequence: timed voice clips, the first logo sliding away, the second logo
 * with looping footsteps and a roar, then a load of the Title scene. A key press skips to Title,
 * but only during the window when m_Click is false.
 */
using UnityEngine;
using System.Collections;

public class Logo : MonoBehaviour {

	public GameObject m_Logo_1;
	public GameObject m_Logo_2;

	/// <summary>
	/// Starts true so the intro cannot be skipped until AudiosPlay clears it.
	/// </summary>
	private bool m_Click = true;

	void Start () {
		StartCoroutine("AudiosPlay");
	}

	IEnumerator AudiosPlay(){
		m_Logo_1.GetComponent<SkeletonAnimation>().enabled = true;
		App.MgrAudio.Play("fenrivex_idea");
		yield return new WaitForSeconds(0.7f);

		App.MgrAudio.Play("fenrivex_aha");
		yield return new WaitForSeconds(0.4f);

		App.MgrAudio.Play("fenrivex_water");
		yield return new WaitForSeconds(0.5f);

		App.MgrAudio.Play("fenrivex_new_brand");
		yield return new WaitForSeconds(1.3f);

		App.MgrAudio.Play("fenrivex_end");
		yield return new WaitForSeconds(0.2f);
		TweenPosition.Begin(m_Logo_1,0.5f,new Vector3(0,-12,0));
		yield return new WaitForSeconds(0.5f);

		m_Logo_2.SetActive(true);

		// Footsteps repeat every 0.5 s until the CancelInvoke below.
		InvokeRepeating("StepVoice",0.9f,0.5f);
		yield return new WaitForSeconds(0.5f);
		
		// This is reached 4.1 s into the sequence. Skipping is allowed from here until the scene
		// load.
		m_Click = false;
		yield return new WaitForSeconds(2.5f);

		CancelInvoke("StepVoice");
		yield return new WaitForSeconds(1.35f);
		App.MgrAudio.Play("tyrannosaurus_roar_2",false,1,0.9f);
		
		// The second footstep run starts 2.5 s after the roar and is cancelled 3.6 s after
		// scheduling.
		InvokeRepeating("StepVoice",2.5f,0.5f);
		yield return new WaitForSeconds(3.6f);
		CancelInvoke("StepVoice");

		// Set back to true so OnGUI cannot start a second load.
		m_Click = true;
		App.MgrLevel.Load("Title",0,LoadType.StreamAsync);

	}

	void OnGUI(){
		// OnGUI can run several times per frame, and the m_Click check keeps the skip to a single
		// load.
		if(Input.anyKeyDown){
			if(!m_Click){
				m_Click = true;
				StopCoroutine("AudiosPlay");
				CancelInvoke("StepVoice");
				App.MgrLevel.Load("Title",0,LoadType.StreamFadeAsync);
			}
		}	
	}

	void StepVoice(){
		App.MgrAudio.MultPlay("dino_steps_1");
	}

}
