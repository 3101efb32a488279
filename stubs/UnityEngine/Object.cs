// Stand-in for Unity's Object: base of every engine object (name, null-when-destroyed, Instantiate, Destroy, Find).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;
		int m_Id = ++s_NextId;
		internal bool m_Destroyed;
		string m_Name = "";

		public virtual string name { get { return m_Name; } set { m_Name = value; } }
		public HideFlags hideFlags { get; set; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return (other == null || other is Object) && this == (Object)other; }
		public override int GetHashCode() { return m_Id; }

		public static T Instantiate<T>(T original) where T : Object { return Clone(original, null, false, null, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return Clone(original, parent, false, null, null); }
		public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object { return Clone(original, parent, instantiateInWorldSpace, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return Clone(original, null, true, position, rotation); }

		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj) Host.s_Destroys.Add((obj, Time.s_Time + t));
		}
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go) go.transform.root.gameObject.m_DontDestroy = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { var all = FindObjectsOfType(type); return all.Length > 0 ? all[0] : null; }
		public static Object[] FindObjectsOfType(Type type)
		{
			var list = new List<Object>();
			foreach (var go in GameObject.s_All.ToArray())
			{
				if (!go || go.IsAsset || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) list.Add(go);
				foreach (var c in go.m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) list.Add(c);
			}
			return list.ToArray();
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is Transform) obj = ((Transform)obj).gameObject;
			if (obj is GameObject go)
			{
				var objs = new List<GameObject>();
				go.transform.Collect(objs);
				foreach (var o in objs) foreach (var c in o.m_Components.ToArray()) c.Disable();
				foreach (var o in objs) foreach (var c in o.m_Components.ToArray()) c.Kill();
				foreach (var o in objs) o.m_Destroyed = true;
				go.transform.Detach();
			}
			else if (obj is Component comp)
			{
				comp.Disable();
				comp.Kill();
				comp.gameObject.m_Components.Remove(comp);
			}
			else obj.m_Destroyed = true;
		}

		// Cloning: a whole hierarchy with its components; references into the source hierarchy point into the clone.
		static T Clone<T>(T original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation) where T : Object
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			// The game clones GameObjects only.
			GameObject srcGo = original as GameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			Host.s_Defer++;
			try
			{
				// A Component passed as original leaves srcGo null, so this line fails. Unity
				// instead copies that component's whole GameObject and returns the matching
				// component in the clone.
				var src = srcGo.transform;
				var root = CloneTree(src, map);
				var pairs = new List<(Component, Component)>();
				foreach (var kv in map) if (kv.Key is Component sc && !(sc is Transform)) pairs.Add((sc, (Component)kv.Value));
				foreach (var (s, d) in pairs) CopyComponent(s, d, map);
				root.gameObject.name = srcGo.name + "(Clone)";
				if (parent != null)
				{
					root.SetParent(parent, false);
					if (worldStays && position == null) { root.position = src.position; root.rotation = src.rotation; }
				}
				else { root.localPosition = src.position; root.localRotation = src.rotation; }
				if (position != null) { root.position = position.Value; root.rotation = rotation.Value; }
				return (T)map[original];
			}
			finally { Host.s_Defer--; Host.FlushDeferred(); }
		}

		static Transform CloneTree(Transform src, Dictionary<object, object> map)
		{
			var sgo = src.gameObject;
			var go = new GameObject(sgo.name, src is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			go.tag = sgo.tag; go.layer = sgo.layer; go.m_ActiveSelf = sgo.m_ActiveSelf;
			var t = go.transform;
			t.CopyLocal(src);
			map[sgo] = go; map[src] = t;
			foreach (var c in sgo.m_Components)
				if (!(c is Transform) && !c.m_Destroyed) map[c] = go.AddComponentRaw(c.GetType());
			foreach (var child in src.m_Children.ToArray()) CloneTree(child, map).SetParent(t, false);
			return t;
		}

		static void CopyComponent(Component s, Component d, Dictionary<object, object> map)
		{
			CopyFields(s, d, s.GetType(), typeof(MonoBehaviour).IsAssignableFrom(s.GetType()) ? typeof(MonoBehaviour) : typeof(Component), map);
			d.m_Enabled = s.m_Enabled;
		}

		static readonly object Skip = new object();
		static readonly Assembly s_Engine = typeof(Object).Assembly;

		static void CopyFields(object s, object d, Type type, Type stop, Dictionary<object, object> map, bool all = false)
		{
			for (var t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool engine = all || t.Assembly == s_Engine;
					if (!engine && (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || !f.IsPublic && !f.IsDefined(typeof(SerializeField)))) continue;
					var v = CopyValue(f.GetValue(s), map, engine);
					if (v != Skip) f.SetValue(d, v);
				}
		}

		static object CopyValue(object v, Dictionary<object, object> map, bool engine)
		{
			// A null field stays null in the copy. Unity's serializer instead fills a null field
			// of a [Serializable] class with a new instance.
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (v is Delegate) return Skip;
			if (v is Type || v is MemberInfo) return engine ? v : Skip;
			// The map keeps an object that several fields share as one shared object in the clone.
			// Unity, without SerializeReference, gives each field its own copy of a plain
			// [Serializable] object.
			if (map.TryGetValue(v, out var done)) return done;
			var t = v.GetType();
			if (v is Array a && t.GetArrayRank() == 1)
			{
				var c = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = c;
				for (int i = 0; i < a.Length; i++) { var e = CopyValue(a.GetValue(i), map, engine); c.SetValue(e == Skip ? null : e, i); }
				return c;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var c = (IList)Activator.CreateInstance(t);
				map[v] = c;
				foreach (var e in (IList)v) { var x = CopyValue(e, map, engine); if (x != Skip) c.Add(x); }
				return c;
			}
			// Value types pass this check whatever their attributes, so a struct without
			// [Serializable] is copied here, whereas Unity does not serialize it.
			if (!engine && !t.IsValueType && (!t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == typeof(object).Assembly)) return Skip;
			object n = t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) == null
				? RuntimeHelpers.GetUninitializedObject(t) : Activator.CreateInstance(t, true);
			if (!t.IsValueType) map[v] = n;
			CopyFields(v, n, t, typeof(object), map, engine);
			return n;
		}
	}

	public enum HideFlags { HideInHierarchy = 1 }
}
