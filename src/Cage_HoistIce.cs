using UnityEngine;
using System.Collections;

/// <summary>
/// Ice cage on a hoist (switch id 604): raised like Cage_Hoist.
/// </summary>
public class Cage_HoistIce : Cage_Hoist {

	protected override int switchID { get { return 604; } }

	public IEnumerator CageUp(Vector3 cameraPos){
		return CageOpen(cameraPos);
	}
}
