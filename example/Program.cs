// The start of the program: does the engine's part (the scenes' objects, touches and time) and
// runs the game's scenes in turn: the logo, the level-select map and a short level with a meat.
// What follows is the game's own code; the lines printed are what the stand-ins report.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Console.WriteLine("== Logo");
		Logo logo = Scene.Obj("Logo").AddComponent<Logo>();
		logo.m_Logo_1 = Scene.Obj("Logo 1");
		logo.m_Logo_1.AddComponent<SkeletonAnimation>().enabled = false;
		logo.m_Logo_2 = Scene.Obj("Logo 2");
		logo.m_Logo_2.SetActive(false);
		Scene.RunUntil(() => Application.loadedLevelName == "Title", 12f);

		Console.WriteLine("== Level-select map");
		SelectMap map = Scene.Map();
		Engine.Run(1f);
		Console.WriteLine("map locked: " + map.m_Mask.activeSelf);
		Scene.Touch(map.passNum[2]);
		Scene.RunUntil(() => Application.loadedLevelName == "E_03", 1.3f);

		Console.WriteLine("== Level");
		T_RexControl rex = Scene.TRex(0f);
		Meat meat = Scene.Meat(25f);
		Engine.Run(0.5f);
		Vector2 right = Scene.Beside(rex, 200f);
		FingerGestures.Down(right);
		Engine.Run(1f);
		FingerGestures.Up(right);
		Engine.Run(0.5f);
		Console.WriteLine("T-Rex walked right to " + rex.transform.position + ", now " + rex._PlayerState);
		Scene.Touch(meat.m_Meat);
		Scene.RunUntil(() => !meat, 10f);
		Console.WriteLine("meat eaten and destroyed; T-Rex at " + rex.transform.position);
		Engine.Run(1.5f);
		Console.WriteLine("T-Rex " + rex._PlayerState + ", " + rex._ControlMode);
	}
}
