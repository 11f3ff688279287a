using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.CYNORIX.GameManagerFramework.Base;

namespace com.CYNORIX.GameManagerFramework.Full{
	/// <summary>
	/// Animated button.
	/// </summary>
	public class AnimatedButton : ButtonBase
	{		
		/// <summary>
		/// Plays pressed then released clips on tap, timed in real seconds so it still animates
		/// while the game is paused.
		/// </summary>
		public VisualMode visualMode;
		
		[RedNull]
		public Animation anim;
		public AnimationClip buttonIdle;
		public AnimationClip buttonPressed;
		public AnimationClip buttonReleased;
		
		// FIX: NullReference se peta en preview de inspector
		void OnEnable()
		{
			if(anim != null)
			{
				// Clearing first means re-enabling the button does not add the same clips twice.
				anim.Clear();
				
				if(buttonIdle != null)
				{
					anim.AddClip(buttonIdle,buttonIdle.name);
					
					// play button idle, if exists
					anim.PlayUnscaled(buttonIdle);
				}
				
				if(buttonPressed != null) anim.AddClip(buttonPressed,buttonPressed.name);
				if(buttonReleased != null) anim.AddClip(buttonReleased,buttonReleased.name);
			}			
		}
		
		/// <summary>
		/// "Overrides" this.Doaction to animate the button.
		/// </summary>
		public override void DoAction()
		{
			// String-based start lets this stop a run already in progress, so rapid taps restart
			// the pressed clip.
			StopCoroutine("animateButton");
			StartCoroutine("animateButton");
			// The target message is sent at once and does not wait for the animation.
			base.DoAction();
		}
	
		/// <summary>
		/// Animates the button.
		/// </summary>
		/// <returns>The button.</returns>
		protected IEnumerator animateButton()
		{	
			if(anim != null)
			{
				if(buttonPressed != null)
				{			
					// play button unscaled
					anim.PlayUnscaled(buttonPressed);
					
					// wait for animation to end
					float init 	= Time.unscaledTime;
					// Uses unscaled time, so a 0.3 s clip waits 0.3 real seconds even when
					// Time.timeScale is 0.
					float end 	= init + buttonPressed.length;
					while(Time.unscaledTime < end)
					{
						yield return new WaitForEndOfFrame();
					}
				}
				
				if(buttonReleased != null)
				{
					anim.PlayUnscaled(buttonReleased);
				}
			}
			
			yield return new WaitForEndOfFrame();
		}
	}
}
