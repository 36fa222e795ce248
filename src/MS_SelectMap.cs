/*
 * A scene that also locks or unlocks its map selector whenever the base scene is locked or
 * unlocked.
 */
using UnityEngine;

public class MS_SelectMap : MgrScene {
	
	public SelectMap _selectMap;
	
	public override void Lock ()
	{
		base.Lock ();
		_selectMap.MapLock(true);
	}

	public override void Unlock ()
	{
		base.Unlock ();
		_selectMap.MapLock(false);
	}
}
