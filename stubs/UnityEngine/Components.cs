// Stand-in for the Unity engine (UnityEngine): physics, camera, rendering, particles and sound
// components. Not the engine: only the members the project calls, written from those calls.
// Physics only moves bodies by their velocity: there is no gravity and no collision solving, and
// contacts come from the host as OnTrigger*/OnCollision* messages. Nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		bool kinematic;
		public float gravityScale = 1f;
		public float drag;
		public float angularDrag = 0.05f;

		/// <summary>Taken out of physics control, a body stops: its velocities are set to zero.</summary>
		public bool isKinematic
		{
			get { return kinematic; }
			set { kinematic = value; if (value) { velocity = Vector2.zero; angularVelocity = 0f; } }
		}

		/// <summary>The bodies have a mass of 1, so a force adds to the velocity as it is.</summary>
		public void AddForce(Vector2 force) { velocity = new Vector2(velocity.x + force.x, velocity.y + force.y); }

		public void AddRelativeForce(Vector2 force) { AddForce(transform.rotation * (Vector3)force); }

		public void AddTorque(float torque) { angularVelocity += torque; }

		internal void Simulate(float dt)
		{
			if (kinematic) return;
			velocity = velocity * (1f / (1f + drag * dt));
			angularVelocity /= 1f + angularDrag * dt;
			if (velocity.x == 0f && velocity.y == 0f && angularVelocity == 0f) return;
			transform.position = transform.position + (Vector3)velocity * dt;
			transform.rotation = transform.rotation * Quaternion.Euler(0f, 0f, angularVelocity * dt);
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	/// <summary>What the host hands to OnCollisionEnter2D/Exit2D: the other object and its body.</summary>
	public class Collision2D
	{
		public Collision2D(GameObject other) { gameObject = other; rigidbody = other.rigidbody2D; }

		public GameObject gameObject { get; private set; }
		public Rigidbody2D rigidbody { get; private set; }
	}

	public class HingeJoint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
	}

	public static class Physics2D
	{
		internal static readonly List<KeyValuePair<Collider2D, Collider2D>> ignored = new List<KeyValuePair<Collider2D, Collider2D>>();

		public static void IgnoreCollision(Collider2D a, Collider2D b) { ignored.Add(new KeyValuePair<Collider2D, Collider2D>(a, b)); }
	}

	/// <summary>An orthographic camera showing OrthographicSize units above and below its centre.</summary>
	public class Camera : Behaviour
	{
		const float OrthographicSize = 5f;

		/// <summary>The camera on the active object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
				return g ? g.GetComponent<Camera>() : null;
			}
		}

		float UnitsPerPixel { get { return OrthographicSize * 2f / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
		}
	}

	public class Renderer : Component
	{
		public int sortingOrder;

		/// <summary>Set by the host together with the OnBecameVisible/OnBecameInvisible message.</summary>
		public bool isVisible { get; set; }

		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	/// <summary>Keeps the line's values; GetPosition reads them back.</summary>
	public class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[0];
		public float startWidth, endWidth;
		public Color startColor = Color.white, endColor = Color.white;

		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public Vector3 GetPosition(int index) { return positions[index]; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public class Animator : Behaviour
	{
		internal string state;

		public void Play(string stateName) { state = stateName; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play(bool withChildren = true) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	/// <summary>A sound's data; it holds no samples, only its length.</summary>
	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	/// <summary>The sound device plays nothing: it keeps which clip plays, and writes a line for each.</summary>
	public class AudioSource : Behaviour
	{
		double playedAt = double.NegativeInfinity;
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public float pitch = 1f;

		public bool isPlaying { get { return clip != null && !double.IsNegativeInfinity(playedAt) && (loop || Engine.now < playedAt + clip.length); } }

		public void Play()
		{
			playedAt = Engine.now;
			Engine.Log("sound: " + clip.name + (loop ? " (loop)" : ""));
		}

		public void Stop() { playedAt = double.NegativeInfinity; }

		public void PlayOneShot(AudioClip clip, float volumeScale) { Engine.Log("sound: " + clip.name); }
	}
}
