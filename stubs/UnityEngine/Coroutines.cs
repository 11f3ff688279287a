// Stand-in for the Unity engine (UnityEngine): coroutines (Coroutine) and what they yield (WaitForSeconds,
// WaitForEndOfFrame, CustomYieldInstruction), run by EngineHost's frame loop.
using System;
using System.Collections;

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
	public abstract class CustomYieldInstruction
	{
		public abstract bool keepWaiting { get; }
	}

	public class AsyncOperation : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		enum Wait { NextFrame, Seconds, EndOfFrame, Custom }

		internal readonly MonoBehaviour owner;
		internal readonly string methodName;
		readonly IEnumerator routine;
		internal bool done;
		Wait wait;
		object waitOn;
		int waitFrame;
		double waitUntil;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.methodName = methodName;
			this.routine = routine;
		}

		// Runs to the next yield.
		internal void Step()
		{
			if (done) return;
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); Stop(); return; }
			if (done) return;
			if (!more) { Stop(); return; }
			object y = routine.Current;
			waitOn = y;
			waitFrame = Time.frameCount;
			// Anything else yielded, including a nested Coroutine or an AsyncOperation, resumes on
			// the next frame in this stub, whereas Unity waits until that coroutine or operation
			// has finished.
			if (y is CustomYieldInstruction) wait = Wait.Custom;
			else if (y is WaitForSeconds) { wait = Wait.Seconds; waitUntil = EngineHost.time + ((WaitForSeconds)y).seconds; }
			else if (y is WaitForEndOfFrame)
			{
				wait = Wait.EndOfFrame;
				if (!EngineHost.inFrame || EngineHost.endOfFrame) waitFrame++;
			}
			else wait = Wait.NextFrame;
		}

		internal bool Ready(bool endOfFrame)
		{
			if (done) return false;
			if (endOfFrame) return wait == Wait.EndOfFrame && Time.frameCount >= waitFrame;
			if (wait == Wait.EndOfFrame || Time.frameCount <= waitFrame) return false;
			switch (wait)
			{
				case Wait.Seconds: return EngineHost.time >= waitUntil - 1e-6;
				case Wait.Custom: return !((CustomYieldInstruction)waitOn).keepWaiting;
				default: return true;
			}
		}

		internal void Stop()
		{
			done = true;
			EngineHost.coroutines.Remove(this);
		}
	}
}
