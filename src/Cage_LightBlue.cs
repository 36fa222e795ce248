using UnityEngine;
using System.Collections;

/// <summary>
/// Light-blue cage (switch id 2): a door cage like Cage_Orange.
/// </summary>
public class Cage_LightBlue : Cage_Orange {

	protected override int switchID { get { return 2; } }

	public IEnumerator CageOpen(Vector3 cameraPos){
		return OpenDoor(cameraPos);
	}
}
