using UnityEngine;

/// <summary>
/// The purchase of the full game through the app store.
/// </summary>
public class MgrUnlock : MonoBehaviour {

	const string fullGame = "full_game";

	public bool IsUnlock(){
		return AppStore.IsBought(fullGame);
	}

	/// <summary>
	/// True when the full game is bought. Otherwise the purchase is offered and false returned;
	/// once that purchase is paid, the current scene is unlocked and onUnlock runs.
	/// </summary>
	public bool CheckUnlock(System.Action onUnlock){
		if(IsUnlock())
			return true;
		AppStore.Buy(fullGame,delegate(bool paid){
			if(!paid)
				return;
			if(MgrScene.current)
				MgrScene.current.Unlock();
			onUnlock();
		});
		return false;
	}
}
