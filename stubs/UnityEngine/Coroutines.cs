// Stand-in for the Unity engine (UnityEngine): coroutines and what they yield (Coroutine, WaitForSeconds,
// WaitForEndOfFrame, CustomYieldInstruction), run by EngineHost's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	// Waits while keepWaiting (WWW derives from it).
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public class AsyncOperation : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		enum Wait { NextFrame, Seconds, EndOfFrame, Routine, Custom }

		internal readonly MonoBehaviour owner;
		internal readonly string methodName;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		Wait wait;
		object waitOn;
		int waitFrame;
		double waitUntil;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.methodName = methodName;
			stack.Push(routine);
		}

		// Runs to the next yield; a nested IEnumerator runs as part of this coroutine.
		internal void Step()
		{
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Stop(); return; }
				if (done) return;
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) { Finish(); return; }
					continue;
				}
				object y = top.Current;
				waitOn = y;
				waitFrame = Time.frameCount;
				if (y is CustomYieldInstruction) wait = Wait.Custom;
				else if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
				else if (y is WaitForSeconds) { wait = Wait.Seconds; waitUntil = EngineHost.time + ((WaitForSeconds)y).seconds; }
				else if (y is WaitForEndOfFrame)
				{
					wait = Wait.EndOfFrame;
					if (!EngineHost.inFrame || EngineHost.endOfFrame) waitFrame++;
				}
				else if (y is Coroutine) wait = Wait.Routine;
				else wait = Wait.NextFrame;
				return;
			}
		}

		internal bool Ready(bool endOfFrame)
		{
			if (done) return false;
			if (endOfFrame) return wait == Wait.EndOfFrame && Time.frameCount >= waitFrame;
			if (wait == Wait.EndOfFrame || Time.frameCount <= waitFrame) return false;
			switch (wait)
			{
				case Wait.Seconds: return EngineHost.time >= waitUntil - 1e-6;
				case Wait.Routine: return ((Coroutine)waitOn).done;
				case Wait.Custom: return !((CustomYieldInstruction)waitOn).keepWaiting;
				default: return true;
			}
		}

		// Those waiting on it go on at once.
		void Finish()
		{
			Stop();
			foreach (Coroutine c in EngineHost.coroutines.ToArray())
				if (!c.done && c.wait == Wait.Routine && c.waitOn == this) c.Step();
		}

		internal void Stop()
		{
			done = true;
			EngineHost.coroutines.Remove(this);
		}
	}
}
