// Stand-in for the Unity engine (UnityEngine): the frame loop, game time, level loads and the
// small static services. Not the engine: only the members the project calls, written from those
// calls. Engine is the host's part that a player would otherwise run: the example and the tests
// call Frame, Run and Reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation
		{
			internal MonoBehaviour owner;
			internal string name;
			internal double at;
			internal float rate;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<KeyValuePair<double, Object>> destroys = new List<KeyValuePair<double, Object>>();
		internal static readonly HashSet<Object> kept = new HashSet<Object>();
		internal static string levelToLoad;
		internal static int frame;
		internal static double now;
		const double Epsilon = 1e-6;

		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		/// <summary>
		/// One frame of Time.deltaTime: Start, FixedUpdate, the physics step, invokes, Update,
		/// coroutines, LateUpdate, OnGUI, then the destroys and the level load that are due.
		/// </summary>
		public static void Frame()
		{
			frame++;
			now = frame * (double)Time.deltaTime;
			foreach (MonoBehaviour b in Scripts(false))
				if (!b.started) { b.started = true; Call(b, "Start", null); }
			Broadcast("FixedUpdate");
			foreach (GameObject g in objects.ToArray())
				if (g.activeInHierarchy && g.rigidbody2D) g.rigidbody2D.Simulate(Time.deltaTime);
			foreach (Invocation i in invokes.ToArray())
			{
				if (!i.owner) invokes.Remove(i);
				if (!i.owner || !invokes.Contains(i) || now < i.at - Epsilon || !i.owner.gameObject.activeInHierarchy) continue;
				if (i.rate < 0) invokes.Remove(i); else i.at += i.rate;
				Call(i.owner, i.name, null);
			}
			Broadcast("Update");
			foreach (Coroutine r in routines.ToArray())
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (frame > r.frame && now >= r.wake - Epsilon && routines.Contains(r)) Resume(r);
			Broadcast("LateUpdate");
			Broadcast("OnGUI");
			foreach (KeyValuePair<double, Object> d in destroys.ToArray())
				if (now >= d.Key - Epsilon) { destroys.Remove(d); DestroyNow(d.Value); }
			if (levelToLoad != null) LoadLevel();
			Input.anyKeyDown = false;
		}

		/// <summary>Runs the frames of that many seconds of game time.</summary>
		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / Time.deltaTime); n > 0; n--) Frame();
		}

		/// <summary>An empty scene at time 0: every object is gone, kept ones included.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) DestroyNow(g);
			routines.Clear(); invokes.Clear(); destroys.Clear(); kept.Clear();
			levelToLoad = null; Application.loadedLevelName = null;
			frame = 0; now = 0; Input.anyKeyDown = false;
			Random.generator = new System.Random(0);
		}

		internal static void Log(string line) { Console.WriteLine("[{0,6:0.00}s] {1}", now, line); }

		/// <summary>Every enabled script on an active object (started ones only if asked).</summary>
		static IEnumerable<MonoBehaviour> Scripts(bool startedOnly)
		{
			foreach (GameObject g in objects.ToArray())
				if (g.activeInHierarchy)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour b && b.enabled && !b.destroyed && (b.started || !startedOnly) && g.activeInHierarchy) yield return b;
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in Scripts(true)) Call(b, message, null);
		}

		internal static void Awaken(Component c)
		{
			if (c.awoken) return;
			c.awoken = true;
			if (c is MonoBehaviour) Call(c, "Awake", null);
		}

		internal static void Awaken(GameObject g)
		{
			foreach (Component c in g.components.ToArray()) Awaken(c);
			foreach (Transform child in g.transform)
				if (child.gameObject.activeSelf) Awaken(child.gameObject);
		}

		/// <summary>
		/// Calls a script's method by name, as the engine's messages do: private ones and those of
		/// base classes included, with the value when the method takes one. An exception is written
		/// to the console and the frame goes on.
		/// </summary>
		internal static object Call(Component target, string name, object value)
		{
			MethodInfo m = Method(target.GetType(), name);
			if (m == null) return null;
			try
			{
				return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { value } : null);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine("Exception in {0}.{1}: {2}", target.GetType().Name, name, e.InnerException);
				return null;
			}
		}

		static MethodInfo Method(Type type, string name)
		{
			var key = new KeyValuePair<Type, string>(type, name);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && found == null) found = m;
			return methods[key] = found;
		}

		/// <summary>A coroutine runs at once up to its first yield.</summary>
		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var r = new Coroutine { owner = owner, routine = routine, name = name };
			if (routine == null) return r;
			routines.Add(r);
			Resume(r);
			return r;
		}

		/// <summary>WaitForSeconds resumes once that much game time has passed, anything else on a later frame.</summary>
		static void Resume(Coroutine r)
		{
			try
			{
				if (!r.routine.MoveNext()) { routines.Remove(r); return; }
			}
			catch (Exception e)
			{
				Console.WriteLine("Exception in coroutine of {0}: {1}", r.owner.GetType().Name, e);
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.routine.Current as WaitForSeconds;
			r.frame = frame;
			r.wake = now + (wait != null ? wait.seconds : 0f);
		}

		static void DestroyNow(Object obj)
		{
			if (!obj) return;
			obj.destroyed = true;
			Component c = obj as Component;
			if (c != null) { c.gameObject.components.Remove(c); return; }
			GameObject g = (GameObject)obj;
			foreach (Transform child in g.transform) DestroyNow(child.gameObject);
			foreach (Component part in g.components) part.destroyed = true;
			if (g.transform.parent) g.transform.parent.children.Remove(g.transform);
			objects.Remove(g);
		}

		/// <summary>The new level is empty, but for the objects kept by DontDestroyOnLoad.</summary>
		static void LoadLevel()
		{
			foreach (GameObject g in objects.ToArray())
				if (!g.transform.parent && !kept.Contains(g)) DestroyNow(g);
			Application.loadedLevelName = levelToLoad;
			levelToLoad = null;
			Log("level loaded: " + Application.loadedLevelName);
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return 0.02f; } }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		/// <summary>The level loads at the end of the frame.</summary>
		public static void LoadLevelAsync(string name) { Engine.levelToLoad = name; }
	}

	public static class Screen
	{
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public static class Input
	{
		/// <summary>Set by the host for the next frame.</summary>
		public static bool anyKeyDown { get; set; }
	}

	/// <summary>The lines and gizmos belong to the engine's editor view: nothing is drawn.</summary>
	public static class Debug
	{
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }

		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}
}
