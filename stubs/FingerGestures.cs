// Stand-in for FingerGestures, the touch-gesture library: the finger events that the scripts take.
// Not the library: only the members the project calls, written from those calls.
using UnityEngine;

public class FingerEvent
{
	/// <summary>The finger's position on the screen, in pixels.</summary>
	public Vector2 Position { get; internal set; }
}

/// <summary>
/// The host's part of a finger touch, as the library's detector in a scene does it: the touch
/// goes through UICamera, on the object under the finger (null: empty screen), and every active
/// object gets OnFingerDown/OnFingerUp.
/// </summary>
public static class FingerGestures
{
	public static void Down(Vector2 screenPos, GameObject over = null)
	{
		UICamera.Press(over);
		Send("OnFingerDown", screenPos);
	}

	public static void Up(Vector2 screenPos)
	{
		Send("OnFingerUp", screenPos);
		UICamera.Release();
	}

	static void Send(string message, Vector2 screenPos)
	{
		var e = new FingerEvent { Position = screenPos };
		foreach (GameObject g in Engine.objects.ToArray()) g.SendMessage(message, e);
	}
}
