// Stand-in for the Unity engine (namespace UnityEngine): the object model (Object, GameObject,
// Component, Behaviour, MonoBehaviour). Not the engine: it keeps Unity's rules that the project's
// code relies on: a destroyed object compares equal to null, Instantiate clones a hierarchy as
// Unity's serialization would, AddComponent runs Awake at once, Destroy waits for the frame's end.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string m_Name = string.Empty;
		internal bool m_Destroyed;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		/// <summary>
		/// The runtime's identity hash code, which two live objects can share, unlike Unity, whose
		/// instance IDs are unique among loaded objects.
		/// </summary>
		public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && m_Destroyed); }
		public override int GetHashCode() { return GetInstanceID(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original) { return Runtime.Instantiate(original); }

		public static void Destroy(Object obj) { Runtime.Destroy(obj); }
		/// <summary>
		/// Does nothing in this stub, unlike Unity, which marks the object to survive the loading
		/// of a new scene.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static Object FindObjectOfType(Type type) { return Runtime.FindObjectsOfType(type).FirstOrDefault(); }
		public static Object[] FindObjectsOfType(Type type) { return Runtime.FindObjectsOfType(type).ToArray(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return Runtime.FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		/// <summary>An asset (a prefab) is no part of the scene: its components get no messages.</summary>
		internal bool m_IsAsset;
		readonly Transform m_Transform;

		public int layer;

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			m_IsAsset = asset;
			m_Transform = (Transform)Runtime.Attach(this, new Transform());
			Runtime.objects.Add(this);
		}

		public Transform transform { get { return m_Transform; } }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				for (var t = m_Transform; t != null; t = t.parent)
					if (!t.gameObject.m_ActiveSelf) return false;
				return true;
			}
		}

		/// <summary>The old flag: reads whether the object is active in the scene, sets it as SetActive.</summary>
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		internal bool inScene { get { return !m_Destroyed && !m_Transform.root.gameObject.m_IsAsset; } }

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			m_ActiveSelf = value;
			Runtime.HierarchyActivated(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType) { return Runtime.AddComponent(this, componentType); }

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return m_Components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() { return m_Components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var found = new List<T>();
			Collect(m_Transform, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(Transform t, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy) return;
			found.AddRange(t.gameObject.m_Components.OfType<T>());
			foreach (var child in t.m_Children.ToArray()) Collect(child, includeInactive, found);
		}

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Runtime.SendMessage(this, methodName, value, options); }
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject == null ? null : m_GameObject.transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }

		public Collider collider { get { return m_GameObject.collider; } }
		public Rigidbody rigidbody { get { return m_GameObject.rigidbody; } }
		public AudioSource audio { get { return m_GameObject.audio; } }

		public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_GameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (this is MonoBehaviour b) Runtime.Refresh(b);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started, m_OnEnabled;
	}
}
