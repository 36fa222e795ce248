// Stand-in for the Unity engine (UnityEngine): objects, components, scripts and the transform
// hierarchy. Not the engine: only the members the project calls, written from those calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		/// <summary>Destroys the object at the end of the frame that comes t seconds from now.</summary>
		public static void Destroy(Object obj, float t = 0f) { Engine.destroys.Add(new KeyValuePair<double, Object>(Engine.now + t, obj)); }

		public static void DontDestroyOnLoad(Object target) { Engine.kept.Add(target); }

		/// <summary>A destroyed object counts as null, as in the engine.</summary>
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return (!a && !b) || ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken, started;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public Rigidbody2D rigidbody2D { get { return owner.rigidbody2D; } }
		public Collider2D collider2D { get { return owner.collider2D; } }
		public Renderer renderer { get { return owner.renderer; } }

		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public T GetComponentInParent<T>() where T : Component { return owner.GetComponentInParent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return owner.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	/// <summary>
	/// A script. The engine calls its messages (Awake, Start, Update...) by name, private ones
	/// included, and runs its coroutines and invokes on game time.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.Start(this, routine, null); }

		public Coroutine StartCoroutine(string methodName)
		{
			return Engine.Start(this, (IEnumerator)Engine.Call(this, methodName, null), methodName);
		}

		public void StopCoroutine(string methodName) { Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Invocation { owner = this, name = methodName, at = Engine.now + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == this && i.name == methodName); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		/// <summary>An inactive object, and all below it, gets no frames and no messages.</summary>
		public void SetActive(bool value)
		{
			active = value;
			if (activeInHierarchy)
				Engine.Awaken(this);
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		/// <summary>Adds a component; its Awake runs at once when the object is active.</summary>
		public T AddComponent<T>() where T : Component
		{
			T component = Activator.CreateInstance<T>();
			component.owner = this;
			components.Add(component);
			if (transform != null && activeInHierarchy)
				Engine.Awaken(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T) return (T)c;
			return null;
		}

		public T GetComponentInParent<T>() where T : Component
		{
			T found = GetComponent<T>();
			for (Transform t = transform.parent; found == null && t != null; t = t.parent)
				found = t.GetComponent<T>();
			return found;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T found = GetComponent<T>();
			foreach (Transform child in transform)
				if (found == null) found = child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		/// <summary>Calls the method of that name on every script of the object, if it is active.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Engine.Call(c, methodName, value);
		}

		public static GameObject Find(string name) { return Engine.objects.Find(g => g.activeInHierarchy && g.name == name); }

		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.Find(g => g.activeInHierarchy && g.tag == tag); }
	}

	/// <summary>
	/// Position, rotation and scale, local to the parent. The world values go through every parent,
	/// so a parent with localScale.x -1 mirrors its children.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		Transform m_Parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 lossyScale { get { return m_Parent ? Vector3.Scale(m_Parent.lossyScale, localScale) : localScale; } }

		public Vector3 position
		{
			get { return m_Parent ? m_Parent.rotation * Vector3.Scale(m_Parent.lossyScale, localPosition) + m_Parent.position : localPosition; }
			set { localPosition = m_Parent ? Divide(Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position), m_Parent.lossyScale) : value; }
		}

		public Quaternion rotation
		{
			get { return m_Parent ? m_Parent.rotation * localRotation : localRotation; }
			set { localRotation = m_Parent ? Quaternion.Inverse(m_Parent.rotation) * value : value; }
		}

		/// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
		public Transform parent { get { return m_Parent; } set { SetParent(value); } }

		public void SetParent(Transform parent)
		{
			Vector3 p = position, s = lossyScale;
			Quaternion r = rotation;
			if (m_Parent) m_Parent.children.Remove(this);
			m_Parent = parent;
			if (parent) parent.children.Add(this);
			position = p;
			rotation = r;
			localScale = parent ? Divide(s, parent.lossyScale) : s;
		}

		static Vector3 Divide(Vector3 a, Vector3 b) { return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z); }

		public Transform Find(string name) { return children.Find(c => c.name == name); }

		public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal double wake;
		internal int frame;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class HideInInspector : Attribute { }
}
