using UnityEngine;

namespace com.CYNORIX.GameManagerFramework.Base{
	/// <summary>
	/// Legacy Animation helpers.
	/// </summary>
	public static class AnimationExtensions
	{
		/// <summary>
		/// Plays the clip in real time (whatever Time.timeScale is) through a PlayUnscaledAnimation on the
		/// animation's object. A clip still played that way is stopped first, so one clip plays at a time.
		/// The clip must already be on the Animation under its own name.
		/// </summary>
		public static void PlayUnscaled(this Animation anim, AnimationClip clip)
		{
			com.CYNORIX.GameManagerFramework.PlayUnscaledAnimation player = anim.GetComponent<com.CYNORIX.GameManagerFramework.PlayUnscaledAnimation>();
			if(player != null)
			{
				player.Stop();
			}
			anim.gameObject.AddComponent<com.CYNORIX.GameManagerFramework.PlayUnscaledAnimation>().Play(clip);
		}
	}
}
