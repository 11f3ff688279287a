using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.CYNORIX.GameManagerFramework.Full{
	/// <summary>
	/// Plays a legacy Animation clip in real time and then removes itself, leaving the GameObject.
	/// </summary>
	public class PlayUnscaledAnimation : MonoBehaviour {
		
		/// <summary>
		/// plays and animation with out taking into consideration timescale
		/// probably there is an easier way to do this, but i needed that it worked in all unity industries
		/// </summary>
		/// <param name='c'>
		/// C.
		/// </param>
		public void Play(AnimationClip c)
		{
			// The string form is needed to pass the clip into the coroutine.
			StartCoroutine("play",c);
		}
		
		/// <summary>
		/// The animation player
		/// </summary>
		/// <returns>
		/// The play.
		/// </returns>
		/// <param name='c'>
		/// C.
		/// </param>
		protected IEnumerator play(AnimationClip c)
		{
			// The clip must already be on this object's Animation component under its own name.
			AnimationState cstate = animation[c.name]; 
			
			cstate.normalizedTime = 0.0f; 
			cstate.enabled = true;
			cstate.weight = 1.0f;
			
			float init 	= Time.unscaledTime;
			// Elapsed real time over length. For example, 0.5 s into a 2 s clip gives a
			// normalizedTime of 0.25.
			float end 	= init + c.length;
			
			while(Time.unscaledTime < end)
			{
				// compute the normalized time of the animation
				cstate.normalizedTime = (Time.unscaledTime - init)/cstate.length;						
				
				// The final frame can fall short of the end time, so it is pinned to 1 once the
				// loop exits.
				yield return new WaitForEndOfFrame();
			}
			
			// stop at the end
			cstate.normalizedTime = 1.0f; 		
			
			// self destroy (we use this script on different kind of objects)
			Destroy(this);
		}
	}
}
