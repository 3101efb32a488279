// Stand-in for Unity's Animator: no animation is played; parameters are kept so they can be read back.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AnimatorUpdateMode { UnscaledTime }

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();
		public AnimatorUpdateMode updateMode { get; set; }

		T Get<T>(string name) { object v; return m_Params.TryGetValue(name, out v) && v is T ? (T)v : default(T); }
		public void SetBool(string name, bool value) { m_Params[name] = value; }
		public bool GetBool(string name) { return Get<bool>(name); }
		// A trigger stays set, as when no transition consumes it.
		public void SetTrigger(string name) { m_Params[name] = true; }
	}
}
