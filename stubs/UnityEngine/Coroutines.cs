// Unity engine stand-in: what a coroutine can yield (YieldInstruction, Coroutine, WaitForSeconds, AsyncOperation).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal object waitFor;
		internal int waitFrame;
		internal float resumeAt;
		internal readonly List<Coroutine> waiters = new List<Coroutine>();
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// Done from the frame it names on (loads here finish by the next frame).
	public class AsyncOperation : YieldInstruction
	{
		internal int doneFrame;

		public bool isDone { get { return Time.frameCount >= doneFrame; } }

		public float progress { get { return isDone ? 1f : 0f; } }
	}
}
