using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Animator helpers.
/// </summary>
public static class AnimatorUtils
{
	/// <summary>
	/// A coroutine: plays the state on layer 0 and calls back once, when that state has played to its end.
	/// </summary>
	public static IEnumerator PlayAnimationAndCallMeWhenFinish(Animator animator, string state, Action callback)
	{
		animator.Play(state);
		yield return null;

		AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
		while(!(info.IsName(state) && info.normalizedTime >= 1.0f))
		{
			yield return null;
			info = animator.GetCurrentAnimatorStateInfo(0);
		}

		callback();
	}
}
