/*
 * Turns the 2D trigger and collision messages that Unity sends to one object into C# events, so
 * scripts on other objects can subscribe to its contacts.
 */
using UnityEngine;

/// <summary>
/// Hands the object's 2D contact messages on as events, with the object itself first.
/// </summary>
public class Collider2DEvent : MonoBehaviour {

	public event System.Action<GameObject,Collider2D> Event_TriggerEnter2D;
	public event System.Action<GameObject,Collider2D> Event_TriggerStay2D;
	public event System.Action<GameObject,Collider2D> Event_TriggerExit2D;
	public event System.Action<GameObject,Collision2D> Event_ColliderEnter2D;
	public event System.Action<GameObject,Collision2D> Event_ColliderExit2D;

	/// <summary>
	/// Reuses the component already on the object or adds one, so every caller subscribes to the
	/// same events.
	/// </summary>
	public static Collider2DEvent Get(GameObject go){
		Collider2DEvent e = go.GetComponent<Collider2DEvent>();
		if(e == null){
			e = go.AddComponent<Collider2DEvent>();
		}
		return e;
	}

	void OnTriggerEnter2D(Collider2D other){
		// With no subscriber the event is null and the message is dropped; each handler below does
		// the same.
		if(Event_TriggerEnter2D != null) Event_TriggerEnter2D(gameObject,other);
	}

	void OnTriggerStay2D(Collider2D other){
		if(Event_TriggerStay2D != null) Event_TriggerStay2D(gameObject,other);
	}

	void OnTriggerExit2D(Collider2D other){
		if(Event_TriggerExit2D != null) Event_TriggerExit2D(gameObject,other);
	}

	void OnCollisionEnter2D(Collision2D other){
		if(Event_ColliderEnter2D != null) Event_ColliderEnter2D(gameObject,other);
	}

	void OnCollisionExit2D(Collision2D other){
		if(Event_ColliderExit2D != null) Event_ColliderExit2D(gameObject,other);
	}
}
