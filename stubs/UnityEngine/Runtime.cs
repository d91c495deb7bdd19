// Stand-in for the Unity engine (namespace UnityEngine): the scene and the player loop. Not the
// engine: it keeps the objects, runs the script messages by name as Unity does (Awake, OnEnable,
// Start, Update, OnGUI, OnDisable, OnDestroy, Reset and SendMessage), clones with
// Unity's serialization rules and destroys at the end of the frame. Host is the host's side.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Runtime
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly Dictionary<string, MethodInfo[]> messageCache = new Dictionary<string, MethodInfo[]>();

		internal static Component Attach(GameObject go, Component component)
		{
			component.m_GameObject = go;
			go.m_Components.Add(component);
			if (component is MonoBehaviour b) behaviours.Add(b);
			return component;
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (go.GetComponent(required.m_Type0) == null) AddComponent(go, required.m_Type0);
			var component = Attach(go, (Component)Activator.CreateInstance(type, true));
			if (component is MonoBehaviour b)
			{
				// As when a component is added in the editor: Reset first, then the scene's Awake.
				Call(b, "Reset");
				Awaken(b);
			}
			return component;
		}

		// --------------------------------------------------------------------------- lifecycle
		static bool Live(MonoBehaviour b) { return !b.m_Destroyed && b.gameObject.inScene && b.gameObject.activeInHierarchy; }

		static void Awaken(MonoBehaviour b)
		{
			if (b.m_Awoken || !Live(b)) return;
			b.m_Awoken = true;
			Call(b, "Awake");
			Refresh(b);
		}

		/// <summary>Calls OnEnable or OnDisable when the behaviour's enabled state in the scene changed.</summary>
		internal static void Refresh(MonoBehaviour b)
		{
			if (!b.m_Awoken) return;
			bool on = b.m_Enabled && Live(b);
			if (on == b.m_OnEnabled) return;
			b.m_OnEnabled = on;
			Call(b, on ? "OnEnable" : "OnDisable");
		}

		internal static void HierarchyActivated(GameObject go)
		{
			foreach (var b in go.GetComponentsInChildren<MonoBehaviour>(true))
			{
				if (b.m_Awoken) Refresh(b);
				else Awaken(b);
			}
		}

		// ----------------------------------------------------------------------------- messages
		static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.AssemblyQualifiedName + ":" + name;
			lock (messageCache)
			{
				if (messageCache.TryGetValue(key, out var found)) return found;
				found = new MethodInfo[0];
				// The most derived declaration only, whatever its access.
				for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					var declared = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
					if (declared.Length > 0) { found = declared; break; }
				}
				messageCache[key] = found;
				return found;
			}
		}

		/// <summary>Runs a message on one script; false when it has none that takes the value.</summary>
		internal static bool Call(MonoBehaviour b, string name, object value = null, bool withValue = false)
		{
			foreach (var m in Methods(b.GetType(), name))
			{
				var parameters = m.GetParameters();
				object[] args;
				if (parameters.Length == 0) args = new object[0];
				else if (!withValue) continue;
				else if (value == null ? !parameters[0].ParameterType.IsValueType : parameters[0].ParameterType.IsInstanceOfType(value)) args = new[] { value };
				else continue;
				try { m.Invoke(b, args); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
				return true;
			}
			return false;
		}

		internal static void SendMessage(GameObject go, string name, object value, SendMessageOptions options)
		{
			if (!go.activeInHierarchy) return;
			bool received = false;
			foreach (var b in go.m_Components.OfType<MonoBehaviour>().ToArray())
				received |= Call(b, name, value, true);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// ------------------------------------------------------------------------- finding
		internal static IEnumerable<Object> FindObjectsOfType(Type type)
		{
			foreach (var go in objects.ToArray())
			{
				if (!go.inScene || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (var c in go.m_Components.ToArray())
					if (type.IsInstanceOfType(c)) yield return c;
			}
		}

		// ----------------------------------------------------------------------- destroying
		internal static void Destroy(Object obj)
		{
			if (obj == null || pendingDestroy.Contains(obj)) return;
			pendingDestroy.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				foreach (var child in go.transform.m_Children.ToArray()) DestroyNow(child.gameObject);
				foreach (var c in go.m_Components.ToArray()) if (!(c is Transform)) DestroyNow(c);
				go.transform.SetParent(null, false);
				go.transform.m_Destroyed = true;
				go.m_Destroyed = true;
				objects.Remove(go);
				return;
			}
			if (obj is Transform) { DestroyNow(((Transform)obj).gameObject); return; }
			if (obj is Component component)
			{
				if (component is MonoBehaviour b)
				{
					if (b.m_OnEnabled) { b.m_OnEnabled = false; Call(b, "OnDisable"); }
					if (b.m_Awoken) Call(b, "OnDestroy");
					behaviours.Remove(b);
				}
				component.gameObject.m_Components.Remove(component);
			}
			obj.m_Destroyed = true;
		}

		// --------------------------------------------------------------------- instantiating
		internal static Object Instantiate(Object original)
		{
			var source = original is GameObject g ? g : ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceComparer.Instance);
			var clone = CloneTree(source, map);
			clone.name = source.name + "(Clone)";
			clone.transform.m_LocalPosition = source.transform.position;
			clone.transform.m_LocalRotation = source.transform.rotation;
			foreach (var pair in map.ToArray())
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, from.GetType(), map, 0);
			clone.m_IsAsset = false;
			HierarchyActivated(clone);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
		{
			var go = new GameObject(source.name, true) { layer = source.layer };
			go.m_ActiveSelf = source.m_ActiveSelf;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.m_LocalPosition = source.transform.m_LocalPosition;
			go.transform.m_LocalRotation = source.transform.m_LocalRotation;
			go.transform.m_LocalScale = source.transform.m_LocalScale;
			foreach (var c in source.m_Components)
			{
				if (c is Transform) continue;
				var copy = Attach(go, (Component)Activator.CreateInstance(c.GetType(), true));
				if (c is Behaviour behaviour) ((Behaviour)copy).m_Enabled = behaviour.m_Enabled;
				map[c] = copy;
			}
			foreach (var child in source.transform.m_Children)
			{
				var childCopy = CloneTree(child.gameObject, map);
				childCopy.m_IsAsset = false;
				childCopy.transform.m_Parent = go.transform;
				go.transform.m_Children.Add(childCopy.transform);
			}
			return go;
		}

		static readonly object Skip = new object();

		/// <summary>
		/// Copies what Unity serializes: public and [SerializeField] fields of the script's own types
		/// and every field of the engine's types; other fields keep what their initialisers made.
		/// </summary>
		static void CopyFields(object from, object to, Type type, Dictionary<object, object> map, int depth)
		{
			for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!engine && (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))) continue;
					var value = CopyValue(f.GetValue(from), f.FieldType, map, depth);
					if (value != Skip) f.SetValue(to, value);
				}
			}
		}

		static object CopyValue(object value, Type type, Dictionary<object, object> map, int depth)
		{
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)) return value;
			if (typeof(Object).IsAssignableFrom(type))
				return value != null && map.TryGetValue(value, out var mapped) ? mapped : value;
			if (type.IsValueType) return type.IsDefined(typeof(SerializableAttribute), false) ? value : Skip;
			if (depth > 7 || value == null) return Skip;
			Type element = type.IsArray ? type.GetElementType()
				: type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
			if (element != null)
			{
				if (element.IsArray || (element.IsGenericType && element.GetGenericTypeDefinition() == typeof(List<>))) return Skip;
				var items = ((IEnumerable)value).Cast<object>().Select(v => CopyValue(v, element, map, depth + 1)).ToArray();
				if (items.Contains(Skip)) return Skip;
				if (type.IsArray)
				{
					var array = Array.CreateInstance(element, items.Length);
					Array.Copy(items, array, items.Length);
					return array;
				}
				var list = (IList)Activator.CreateInstance(type);
				foreach (var item in items) list.Add(item);
				return list;
			}
			if (!type.IsClass || type.IsAbstract || type.IsGenericType || !type.IsDefined(typeof(SerializableAttribute), false)
				|| typeof(Delegate).IsAssignableFrom(type)) return Skip;
			var copy = Activator.CreateInstance(value.GetType(), true);
			CopyFields(value, copy, value.GetType(), map, depth + 1);
			return copy;
		}

		sealed class ReferenceComparer : IEqualityComparer<object>
		{
			public static readonly ReferenceComparer Instance = new ReferenceComparer();
			public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
		}

		// ------------------------------------------------------------------------- the frame
		internal static void Frame()
		{
			Time.Advance();
			Input.BeginFrame();
			foreach (var b in behaviours.ToArray())
			{
				if (b.m_OnEnabled && !b.m_Started && !b.m_Destroyed) { b.m_Started = true; Call(b, "Start"); }
			}
			Phase("Update");
			Phase("OnGUI");
			foreach (var obj in pendingDestroy.ToArray()) DestroyNow(obj);
			pendingDestroy.Clear();
			Input.EndFrame();
		}

		static void Phase(string message)
		{
			foreach (var b in behaviours.ToArray())
				if (b.m_OnEnabled && b.m_Started && !b.m_Destroyed) Call(b, message);
		}

		internal static void Reset()
		{
			foreach (var go in objects.ToArray())
				if (go.transform.m_Parent == null && go.inScene) DestroyNow(go);
			foreach (var go in objects.ToArray()) go.m_Destroyed = true;
			objects.Clear();
			behaviours.Clear();
			pendingDestroy.Clear();
		}
	}

	/// <summary>The host's side of the stand-in: the player loop, the scene and the devices it feeds.</summary>
	public static class Host
	{
		/// <summary>Seconds that Time.time moves on in each frame, so runs and tests repeat exactly.</summary>
		public static float timeStep = 0.02f;

		/// <summary>An image file (binary PGM or PPM) that the camera device shows; no device without one.</summary>
		public static string cameraImage;

		/// <summary>The last address Application.OpenURL was given: there is no browser.</summary>
		public static string openedURL;

		internal static readonly List<KeyValuePair<string, Object>> assets = new List<KeyValuePair<string, Object>>();

		/// <summary>Runs one frame: Start of new scripts, Update, OnGUI, then destroys.</summary>
		public static void Frame() { Runtime.Frame(); }

		public static void Frames(int count) { for (int i = 0; i < count; i++) Runtime.Frame(); }

		/// <summary>Destroys the scene and forgets time, input, registered assets and the opened address.</summary>
		public static void Reset()
		{
			Runtime.Reset();
			assets.Clear();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reload();
			openedURL = null;
		}

		/// <summary>A new GameObject that is an asset, as a prefab is: no part of the scene.</summary>
		public static GameObject Prefab(string name) { return new GameObject(name, true); }

		/// <summary>Lets Resources.Load and LoadAll find the asset under this path.</summary>
		public static void Register(string resourcePath, Object asset) { assets.Add(new KeyValuePair<string, Object>(resourcePath, asset)); }

		public static void KeyDown(KeyCode key) { Input.Press(key, true); }
		public static void KeyUp(KeyCode key) { Input.Press(key, false); }

		public static void TouchDown(int fingerId, Vector2 screenPosition) { Input.Finger(fingerId, TouchPhase.Began, screenPosition); }
		public static void TouchMove(int fingerId, Vector2 screenPosition) { Input.Finger(fingerId, TouchPhase.Moved, screenPosition); }
		public static void TouchUp(int fingerId) { Input.Finger(fingerId, TouchPhase.Ended, null); }
	}
}
