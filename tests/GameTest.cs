using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene at time 0 with nothing bought, reads what the stand-ins
/// print, and fails on any exception that the game's code throws inside the engine.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly TextWriter stdout = Console.Out;
	readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		Engine.Reset();
		AppStore.Reset();
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetOut(stdout);
		Assert.DoesNotContain("Exception", output.ToString());
	}

	protected bool Heard(string sound) { return Count(sound) > 0; }

	/// <summary>How often a sound whose name starts so was played.</summary>
	protected int Count(string sound) { return output.ToString().Split("sound: " + sound).Length - 1; }

	protected static void Run(float seconds) { Engine.Run(seconds); }

	/// <summary>A contact message from the other object, as the engine delivers it.</summary>
	protected static void Send(GameObject to, string message, GameObject other)
	{
		to.SendMessage(message, message.StartsWith("OnCollision") ? (object)new Collision2D(other) : other.collider2D);
	}

	protected static DinosaurAI Dino(float x)
	{
		DinosaurAI dino = Scene.Collider("Dino", null, x).AddComponent<DinosaurAI>();
		dino.gameObject.AddComponent<Rigidbody2D>();
		dino._sA = dino.gameObject.AddComponent<SkeletonAnimation>();
		dino._sA.enabled = false;
		dino._dAnimation = new DinosaurAnimation { idle_1 = "idle_1", idle_2 = "idle_2", idle_3 = "idle_3", howl = "howl", run = "run", runPrepare = "run_prepare" };
		dino.showSpineTrigger = Scene.Collider("ShowSpine", null, x - 12f);
		dino.howlTrigger = Scene.Collider("HowlRange", null, x - 6f);
		dino.m_Particle = Scene.Obj("Stars", dino.gameObject).AddComponent<ParticleSystem>();
		dino.howlVoice = new[] { "dinosaur_oh_2" };
		return dino;
	}

	/// <summary>An object with a position tween to (0, 5) and a scale tween that keeps its size, both stopped.</summary>
	protected static GameObject Tweened(string name, GameObject parent = null)
	{
		GameObject go = Scene.Collider(name, parent);
		TweenPosition move = go.AddComponent<TweenPosition>();
		move.to = new Vector3(0f, 5f, 0f);
		move.enabled = false;
		TweenScale size = go.AddComponent<TweenScale>();
		size.from = size.to = Vector3.one;
		size.enabled = false;
		return go;
	}

	protected static GameObject Body(string name, GameObject parent = null, float x = 0f, float y = 0f)
	{
		GameObject go = Scene.Collider(name, parent, x, y);
		go.AddComponent<Rigidbody2D>().isKinematic = true;
		return go;
	}
}
