// Stand-in for Unity's Animator: no animation is played; parameters are kept so they can be read back.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();
		public AnimatorUpdateMode updateMode { get; set; }
		public float speed { get; set; } = 1f;

		T Get<T>(string name) { object v; return m_Params.TryGetValue(name, out v) && v is T ? (T)v : default(T); }
		public void SetBool(string name, bool value) { m_Params[name] = value; }
		public bool GetBool(string name) { return Get<bool>(name); }
		// A trigger stays set until reset, as when no transition consumes it.
		public void SetTrigger(string name) { m_Params[name] = true; }
		public void ResetTrigger(string name) { m_Params[name] = false; }
		public void SetFloat(string name, float value) { m_Params[name] = value; }
		public float GetFloat(string name) { return Get<float>(name); }
		public void SetInteger(string name, int value) { m_Params[name] = value; }
		public int GetInteger(string name) { return Get<int>(name); }
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { }
	}
}
