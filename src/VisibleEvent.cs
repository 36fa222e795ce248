using UnityEngine;

/// <summary>
/// Hands the object's OnBecameVisible message on as an event.
/// </summary>
public class VisibleEvent : MonoBehaviour {

	public event System.Action Event_BecameVisible;

	public static VisibleEvent Get(GameObject go){
		VisibleEvent e = go.GetComponent<VisibleEvent>();
		if(e == null){
			e = go.AddComponent<VisibleEvent>();
		}
		return e;
	}

	void OnBecameVisible(){
		if(Event_BecameVisible != null) Event_BecameVisible();
	}
}
