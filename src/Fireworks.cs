/*
 * On player contact, plays fireworks_1, _2 or _3 at random and fires the particle system with its
 * children.
 */
using UnityEngine;

public class Fireworks : MonoBehaviour {

	public ParticleSystem _particle;

	void Start () {
		
		Collider2DEvent.Get (gameObject).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
			if(other.tag == "Player"){
				App.MgrAudio.MultPlay("fireworks_" + Random.Range(1, 4));

				_particle.Play(true);
			}
		};
	}


}
