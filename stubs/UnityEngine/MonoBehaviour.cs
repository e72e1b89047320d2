// Unity engine stand-in: UnityEngine.MonoBehaviour (script messages, coroutines, Invoke).
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// Passes a script's coroutine and Invoke calls to the shared Engine loop.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal bool enableCalled;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			object result = Engine.CallByName(this, methodName, value, true, out bool found);
			if (!found)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return result is IEnumerator e ? Engine.StartCoroutine(this, e) : null;
		}

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
	}
}
