// Stand-in for UnityEngine.MonoBehaviour (headless): coroutines and the Invoke family on the virtual clock.
using System;
using System.Collections;
using UnityEngine.Headless;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => Loop.StartCoroutine(this, routine, null);

		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = Messages.Find(GetType(), methodName, value == null ? 0 : 1);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var routine = (IEnumerator)m.Invoke(this, value == null ? null : new[] { value });
			return Loop.StartCoroutine(this, routine, methodName);
		}

		/// <summary>Stops the coroutine running this very enumerator; a fresh one stops nothing, as in Unity.</summary>
		public void StopCoroutine(IEnumerator routine) => Loop.StopCoroutines(this, c => ReferenceEquals(c.routine, routine));
		public void StopCoroutine(Coroutine routine) => Loop.StopCoroutines(this, c => ReferenceEquals(c, routine));
		public void StopCoroutine(string methodName) => Loop.StopCoroutines(this, c => c.methodName == methodName);
		public void StopAllCoroutines() => Loop.StopCoroutines(this, c => true);

		public void Invoke(string methodName, float time) => Loop.AddInvoke(this, methodName, time, -1);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Loop.AddInvoke(this, methodName, time, repeatRate);
		public void CancelInvoke() => Loop.CancelInvoke(this, null);
		public void CancelInvoke(string methodName) => Loop.CancelInvoke(this, methodName);
		public bool IsInvoking(string methodName) => Loop.IsInvoking(this, methodName);

		public static void print(object message) => Debug.Log(message);
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal string methodName;
		internal bool finished;
		// what the coroutine waits for
		internal int resumeFrame;
		internal float resumeTime = -1;
		internal bool endOfFrame;
		internal WWW www;
		internal Coroutine inner;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// This is always true and progress is always 1, so code that waits on an operation sees it
		/// finished at once. Unity reports the real operation's state.
		/// </summary>
		public bool isDone => true;
		public float progress => 1f;
	}
}
