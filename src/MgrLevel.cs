using UnityEngine;

/// <summary>
/// How a level is loaded. Each type streams the level in asynchronously; the fade and the loading
/// screen that the names add are art that the project does not ship, so nothing shows of them.
/// </summary>
public enum LoadType{StreamAsync,StreamFadeAsync,LoadingCacheStreamFadeAsync}

public class MgrLevel : MonoBehaviour {

	/// <summary>
	/// Loads the level after delay seconds of game time.
	/// </summary>
	public void Load(string sceneName,float delay,LoadType type){
		App.MgrTool.YieldMethod(delay,delegate {
			Application.LoadLevelAsync(sceneName);
		});
	}
}
