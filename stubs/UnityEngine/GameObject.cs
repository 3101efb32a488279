// Stand-in for Unity's GameObject: a named node holding components, with active state, tag, layer, lookups and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal static List<GameObject> s_All = new List<GameObject>();
		internal List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true, m_DontDestroy, m_Asset;

		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			var t = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
			t.m_GameObject = this;
			m_Components.Add(t);
			s_All.Add(this);
			foreach (var c in components) AddComponent(c);
		}

		public Transform transform { get { return (Transform)m_Components[0]; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy { get { var p = transform.m_Parent; return m_ActiveSelf && (p == null || p.gameObject.activeInHierarchy); } }
		internal bool IsAsset { get { return transform.root.gameObject.m_Asset; } }
		public bool CompareTag(string tag) { return this.tag == tag; }

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			m_ActiveSelf = value;
			transform.RefreshTree();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			if (componentType == typeof(RectTransform))
			{
				if (transform is RectTransform) return transform;
				var rect = new RectTransform { m_GameObject = this };
				rect.TakeOver(transform);
				m_Components[0] = rect;
				return rect;
			}
			// DisallowMultipleComponent is not checked here, so a second copy is added where Unity
			// refuses it.
			var c = AddComponentRaw(componentType);
			c.Refresh();
			return c;
		}

		internal Component AddComponentRaw(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			if (Host.s_Defer > 0) { c.m_Pending = true; Host.s_Pending.Add(c); }
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (var c in m_Components) if (c is T t && !c.m_Destroyed) return t;
			return default(T);
		}
		public Component GetComponent(Type type) { return m_Components.Find(c => type.IsInstanceOfType(c) && !c.m_Destroyed); }
		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (var c in m_Components) if (c is T t && !c.m_Destroyed) list.Add(t);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			var all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			CollectInChildren(transform, list, includeInactive);
			return list.ToArray();
		}
		static void CollectInChildren<T>(Transform t, List<T> list, bool includeInactive)
		{
			var go = t.gameObject;
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (var c in go.m_Components) if (c is T x && !c.m_Destroyed) list.Add(x);
			foreach (var child in t.m_Children) CollectInChildren(child, list, includeInactive);
		}
		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.m_Parent)
			{
				if (!t.gameObject.activeInHierarchy) continue;
				var c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		// By name only: the game names no paths.
		public static GameObject Find(string name)
		{
			return s_All.Find(go => go && !go.IsAsset && go.name == name && go.activeInHierarchy);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool found = false;
			// Components on inactive objects get the message here too, while Unity sends none to
			// an object that is not active.
			foreach (var c in m_Components.ToArray())
				if (c is MonoBehaviour && !c.m_Destroyed && c.Message(methodName, value)) found = true;
			if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
