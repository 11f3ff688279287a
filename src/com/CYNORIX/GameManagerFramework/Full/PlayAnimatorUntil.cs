using UnityEngine;
using System;
using System.Collections;

namespace com.CYNORIX.GameManagerFramework.Full{
	/// <summary>
	/// Plays an Animator state by name and calls back once that layer's state reaches its end.
	/// </summary>
	public class PlayAnimatorUntil : MonoBehaviour {
		
		protected System.Action callback;
		
		protected Animator anim;
		protected int layer;

		/// <summary>
		/// Plays the animation an calls the callback to function when its ended
		/// </summary>
		/// <param name='animName'>
		/// Animation name from the animator
		/// </param>
		/// <param name='layer'>
		/// Layer of the animation
		/// </param>
		/// <param name='callback'>
		/// Callback from the funciton to call
		/// </param>
		public void Play(string animName, int layer, System.Action callback)
		{
			this.callback 	= callback;
			this.layer 		= layer;
			
			// Requires an Animator on this object.
			anim 			= GetComponent<Animator>();
			anim.Play(animName);
			
			// A wait still running for an earlier Play is replaced by this one.
			StopCoroutine("playing");
			StartCoroutine("playing");
		}
		
		/// <summary>
		/// normalizedTime counts whole cycles, so a looping state finishes after its first pass.
		/// </summary>
		protected IEnumerator playing()
		{
			// The animator enters the new state at its next update, so it is read after that.
			yield return new WaitForEndOfFrame();
			// get animation state
			AnimatorStateInfo animinfo = anim.GetCurrentAnimatorStateInfo(layer);
			// wait till its at the end
			while(animinfo.normalizedTime < 1.0f)
			{
				yield return new WaitForEndOfFrame();
				animinfo = anim.GetCurrentAnimatorStateInfo(layer);
			}
			
			// Cleared before invoking, so the callback runs once and may call Play again without
			// its new callback being dropped.
			System.Action finishedCallback 	= callback;
			callback 					= null;

			finishedCallback();
			
		}
		
		/// <summary>
		/// Stops the wait and drops the callback, so it never fires after this component is gone.
		/// </summary>
		void OnDestroy()
		{
			StopCoroutine("playing");
			callback = null;
		}
	}
}
