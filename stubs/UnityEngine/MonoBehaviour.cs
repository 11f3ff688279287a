// Stand-in for the Unity engine (UnityEngine): MonoBehaviour (coroutines, Invoke, print).
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return StartRoutine(routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, value != null);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return StartRoutine(Messages.Call(this, m, value) as IEnumerator, methodName);
		}
		Coroutine StartRoutine(IEnumerator routine, string methodName)
		{
			// A null routine gives null here, whereas Unity throws a NullReferenceException.
			if (routine == null) return null;
			if (go != null && !go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine, methodName);
			EngineHost.coroutines.Add(c);
			c.Step();
			return c;
		}

		public void StopCoroutine(Coroutine routine) { StopWhere(c => c == routine); }
		public void StopCoroutine(string methodName) { StopWhere(c => c.methodName == methodName); }
		public void StopAllCoroutines() { StopWhere(c => true); }
		void StopWhere(Predicate<Coroutine> match)
		{
			foreach (Coroutine c in EngineHost.coroutines.ToArray()) if (c.owner == this && match(c)) c.Stop();
		}

		public void Invoke(string methodName, float time)
		{
			EngineHost.invokes.Add(new EngineHost.Invocation { owner = this, method = methodName, due = EngineHost.time + time });
		}
		public void CancelInvoke(string methodName) { EngineHost.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }

		public static void print(object message) { Debug.Log(message); }
	}
}
