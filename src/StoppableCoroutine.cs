using System.Collections;

/// <summary>
/// A coroutine that can be stopped from outside: started with StartCoroutine like any IEnumerator,
/// it ends at its next step once Stop is called.
/// </summary>
public class StoppableCoroutine : IEnumerator
{
	private IEnumerator _routine;
	private bool _stopped;

	public StoppableCoroutine(IEnumerator routine)
	{
		_routine = routine;
	}

	public object Current
	{
		get { return _routine.Current; }
	}

	public bool MoveNext()
	{
		return !_stopped && _routine.MoveNext();
	}

	public void Reset()
	{
		_stopped = false;
		_routine.Reset();
	}

	public void Stop()
	{
		_stopped = true;
	}
}

public static class StoppableCoroutineExtensions
{
	public static StoppableCoroutine MakeStoppable(this IEnumerator routine)
	{
		return new StoppableCoroutine(routine);
	}
}
