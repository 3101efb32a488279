// Stand-in for Unity's Component and Behaviour: parts of a GameObject, with the life cycle (Awake, OnEnable, OnDisable, OnDestroy) and messages found by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;
		internal bool m_Enabled = true, m_Pending, m_Awoken, m_OnEnabled, m_Started;
		internal static List<Component> s_Life = new List<Component>();

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public override string name { get { return m_GameObject?.name; } set { m_GameObject.name = value; } }
		public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }
		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_GameObject.SendMessage(methodName, value, options); }

		// Brings Awake/OnEnable/OnDisable in line with the object's active state and the enabled flag.
		internal void Refresh()
		{
			if (m_Destroyed || m_Pending || this is Transform || m_GameObject.IsAsset) return;
			if (!m_GameObject.activeInHierarchy)
			{
				Disable();
				(this as MonoBehaviour)?.StopAllCoroutines();
				return;
			}
			if (!m_Awoken)
			{
				m_Awoken = true;
				s_Life.Add(this);
				Message("Awake");
				if (m_Destroyed || !m_GameObject.activeInHierarchy) return;
			}
			if (m_Enabled && !m_OnEnabled) { m_OnEnabled = true; Message("OnEnable"); }
			else if (!m_Enabled) Disable();
		}

		internal void Disable()
		{
			if (!m_OnEnabled) return;
			m_OnEnabled = false;
			Message("OnDisable");
		}

		internal void Kill()
		{
			if (m_Destroyed) return;
			if (m_Awoken) Message("OnDestroy");
			m_Destroyed = true;
			(this as MonoBehaviour)?.StopAllCoroutines();
		}

		static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			if (s_Methods.TryGetValue((type, name, args), out var m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1 && (m == null || mi.GetParameters().Length == args)) m = mi;
			return s_Methods[(type, name, args)] = m;
		}

		// Calls the method of that name (private too) if the object has one; true when found.
		internal bool Message(string name, object value = null)
		{
			var m = FindMethod(GetType(), name, value == null ? 0 : 1);
			if (m == null) return false;
			try
			{
				var r = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
				// Any message returning IEnumerator starts as a coroutine here, Awake, OnEnable
				// and OnDisable included, which Unity does not run as coroutines.
				if (r is IEnumerator e && this is MonoBehaviour mb) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled
		{
			get { return m_Enabled; }
			set { if (m_Enabled == value) return; m_Enabled = value; Refresh(); }
		}
		public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject.activeInHierarchy; } }
	}
}
