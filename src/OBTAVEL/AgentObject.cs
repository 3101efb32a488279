using UnityEngine;

namespace OBTAVEL {
	/// <summary>
	/// Hidden singleton behaviour that survives scene loads; CheckAgent creates it on first use.
	/// </summary>
	public abstract class AgentObject<T> : MonoBehaviour where T : AgentObject<T> {
		protected static T agent;

		public static void CheckAgent() {
			if (agent) return;
			GameObject go = new GameObject(typeof(T).Name);
			go.hideFlags = HideFlags.HideInHierarchy;
			DontDestroyOnLoad(go);
			go.AddComponent<T>();
		}

		protected void Awake() {
			agent = (T)this;
		}
	}
}
