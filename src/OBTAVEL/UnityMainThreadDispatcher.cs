/*
 * Exposes NextFrameCall.Add as Enqueue, so actions run in a later main-thread Update.
 */
using System;

namespace OBTAVEL {
	public abstract class UnityMainThreadDispatcher : NextFrameCall {

		public static void Enqueue(Action action) {
			Add(action);
		}

	}
}
