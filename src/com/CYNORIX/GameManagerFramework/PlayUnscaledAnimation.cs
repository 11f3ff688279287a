/*
 * Drives a legacy Animation clip from unscaled time, so it keeps moving while Time.timeScale is 0.
 * Play sets up the state, and LateUpdate advances it each frame and removes the component when a
 * non-looping clip ends; Stop also removes it.
 */
using UnityEngine;

namespace com.CYNORIX.GameManagerFramework{
	public class PlayUnscaledAnimation : MonoBehaviour 
	{
		private AnimationState cstate;
		private float init;
		private bool loops;
		
		public void Play(AnimationClip c)
		{
			cstate = animation[c.name];
			
			cstate.normalizedTime = 0.0f;
			cstate.enabled = true;
			cstate.weight = 1.0f;
			
			init = Time.unscaledTime;
			loops = (c.wrapMode == WrapMode.Loop);
		}
		
		void LateUpdate () 
		{
			if(cstate != null)
			{
				cstate.normalizedTime = (Time.unscaledTime - init)/cstate.length;
				if (cstate.normalizedTime >= 1.0f)
				{
					if(loops)
					{
    					// A looping 2 s clip 3 s in gives 1.5, which becomes 0.5.
    					cstate.normalizedTime--;
					}
					else
					{
						Destroy(this);
					}
				}
			}
		}
		
		/// <summary>
		/// Stops the animation
		/// </summary>
		public void Stop()
		{
			animation.Stop();
			Destroy(this);
		}
	}
}
