using UnityEngine;

/// <summary>
/// Base of a scene's script. On the scene's first frame, once its objects are set up, the scene
/// is locked or unlocked by the purchase state; Lock and Unlock keep that state.
/// </summary>
public class MgrScene : MonoBehaviour {

	public static MgrScene current;

	bool m_Lock;
	public bool isLock{ get{ return m_Lock; } }

	void Awake(){
		current = this;
		App.MgrTool.YieldMethod(0,delegate {
			if(App.MgrUnlock.IsUnlock())
				Unlock();
			else
				Lock();
		});
	}

	public virtual void Lock(){
		m_Lock = true;
	}

	public virtual void Unlock(){
		m_Lock = false;
	}
}
