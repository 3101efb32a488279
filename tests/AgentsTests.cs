/*
 * Checks two shared helpers. Calls queued with NextFrameCall, or handed to
 * UnityMainThreadDispatcher from another thread, run on the main thread at the next frame.
 * KeyListener reports Escape but ignores other keys and stays silent while a scene loads.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using OBTAVEL;
using UnityEngine;
using Xunit;
using static FrameworkWorld;

public class AgentsTests
{
	[Fact]
	public void QueuedCallsRunNextFrameOnTheMainThreadPastAFailingOne()
	{
		Launch("MainMenu");
		var main = Thread.CurrentThread;
		var ran = new List<string>();
		NextFrameCall.Add(() => ran.Add("first"));
		// A throwing call must not stop the calls after it, including the dispatcher's.
		NextFrameCall.Add(() => throw new InvalidOperationException());
		var other = new Thread(() => UnityMainThreadDispatcher.Enqueue(() => ran.Add(Thread.CurrentThread == main ? "main" : "other")));
		other.Start();
		other.Join();
		Assert.Empty(ran);
		Host.Step();
		Assert.Equal(new[] { "first", "main" }, ran);
		int count = 0;
		Action again = null;
		// A call that queues itself again runs once per step, so after one step count is 1, not 3.
		again = () => { if (++count < 3) NextFrameCall.Add(again); };
		NextFrameCall.Add(again);
		Host.Step();
		Assert.Equal(1, count);
	}

	[Fact]
	public void EscapeIsReportedExceptWhileASceneLoads()
	{
		Launch("MainMenu");
		var keys = new List<KeyCode>();
		Action<KeyCode> onKey = keys.Add;
		KeyListener.OnKeyPressed += onKey;
		try
		{
			Host.PressKey(KeyCode.Escape);
			Host.PressKey(KeyCode.Q);
			Host.Step();
			Assert.Equal(new[] { KeyCode.Escape }, keys);
			SceneLoader.SwitchToScene(Scenes.Map);
			Host.PressKey(KeyCode.Escape);
			Host.Step();
			Assert.Single(keys);
		}
		finally
		{
			KeyListener.OnKeyPressed -= onKey;
		}
	}
}
