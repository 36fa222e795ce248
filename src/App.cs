using UnityEngine;

/// <summary>
/// The game's managers. The App object is made on first use and kept across level loads, with
/// each manager on it, so no scene has to hold them.
/// </summary>
public class App : MonoBehaviour {

	static App m_App;

	public static MgrAudio MgrAudio{ get{ return Mgr<MgrAudio>(); } }
	public static MgrTool MgrTool{ get{ return Mgr<MgrTool>(); } }
	public static MgrLevel MgrLevel{ get{ return Mgr<MgrLevel>(); } }
	public static MgrUnlock MgrUnlock{ get{ return Mgr<MgrUnlock>(); } }

	static T Mgr<T>() where T : Component {
		if(!m_App){
			GameObject go = new GameObject("App");
			DontDestroyOnLoad(go);
			m_App = go.AddComponent<App>();
		}
		T mgr = m_App.GetComponent<T>();
		if(mgr == null){
			mgr = m_App.gameObject.AddComponent<T>();
		}
		return mgr;
	}
}
