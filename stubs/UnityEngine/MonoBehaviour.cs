// Stand-in for Unity's MonoBehaviour with its coroutines, yield instructions and Invoke calls, run by the frame loop in Host.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (!gameObject.activeInHierarchy || gameObject.IsAsset)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { m_Owner = this, m_Root = routine };
			c.m_Stack.Push(routine);
			Coroutine.s_All.Add(c);
			c.Resume();
			return c;
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.m_Done = true; }
		public void StopCoroutine(IEnumerator routine) { foreach (var c in Coroutine.s_All) if (c.m_Owner == this && c.m_Root == routine) c.m_Done = true; }
		public void StopAllCoroutines() { foreach (var c in Coroutine.s_All) if (ReferenceEquals(c.m_Owner, this)) c.m_Done = true; }

		internal sealed class Call { internal MonoBehaviour owner; internal string name; internal double time; internal float rate; internal bool done; }
		internal static List<Call> s_Calls = new List<Call>();

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			s_Calls.Add(new Call { owner = this, name = methodName, time = Time.s_Time + time, rate = repeatRate });
		}

		internal static void RunCalls()
		{
			foreach (var c in s_Calls.ToArray())
			{
				if (c.done || c.time > Time.s_Time + 1e-6) continue;
				if (!c.owner) { c.done = true; continue; }
				if (c.rate > 0) c.time += c.rate; else c.done = true;
				c.owner.Message(c.name);
			}
			s_Calls.RemoveAll(c => c.done);
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting { get { return m_Predicate(); } }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_Done;
		public bool isDone { get { return m_Done; } }
		/// <summary>
		/// Progress here is only 0 before completion and 1 after it, whereas Unity reports values
		/// in between while the operation runs.
		/// </summary>
		public float progress { get { return m_Done ? 1f : 0f; } }
		public event Action<AsyncOperation> completed;
		internal void Complete()
		{
			m_Done = true;
			completed?.Invoke(this);
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal static List<Coroutine> s_All = new List<Coroutine>();
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Root;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal bool m_Done;
		double m_Until = -1;
		object m_Wait;
		bool m_EndOfFrame;
		int m_Frame;

		// Runs the routine up to its next yield and notes what it waits for.
		internal void Resume()
		{
			m_Wait = null; m_Until = -1; m_EndOfFrame = false; m_Frame = Time.frameCount;
			while (!m_Done)
			{
				var top = m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); m_Done = true; return; }
				if (!more)
				{
					m_Stack.Pop();
					if (m_Stack.Count == 0) m_Done = true;
					continue;
				}
				var y = top.Current;
				if (y is WaitForSeconds w) m_Until = Time.s_Time + w.m_Seconds;
				else if (y is WaitForEndOfFrame) m_EndOfFrame = true;
				else if (y is Coroutine || y is AsyncOperation) m_Wait = y;
				else if (y is IEnumerator e) { m_Stack.Push(e); continue; }
				return;
			}
		}

		bool Ready(bool endOfFrame)
		{
			if (m_Done) return false;
			if (!m_Owner || !m_Owner.gameObject.activeInHierarchy) { m_Done = true; return false; }
			if (m_EndOfFrame || endOfFrame) return m_EndOfFrame && endOfFrame;
			if (m_Frame == Time.frameCount) return false;
			if (m_Until >= 0) return Time.s_Time >= m_Until - 1e-6;
			if (m_Wait is Coroutine c) return c.m_Done;
			if (m_Wait is AsyncOperation op) return op.isDone;
			return true;
		}

		internal static void RunAll(bool endOfFrame)
		{
			foreach (var c in s_All.ToArray()) if (c.Ready(endOfFrame)) c.Resume();
			s_All.RemoveAll(c => c.m_Done);
		}
	}
}
