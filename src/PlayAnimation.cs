/*
 * Plays the named state on the assigned Animator when playAnimOnAnimator is invoked.
 */
using UnityEngine;

public class PlayAnimation : MonoBehaviour{
	public string animationState;
	public Animator animator;

	private void playAnimOnAnimator(){
		animator.Play (animationState);
	}

}
