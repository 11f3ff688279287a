/*
 * On animation finish, sends the named message to the target, finding ColliderDrag if unset.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class AnimationFinish : MonoBehaviour 
{
	public GameObject target;
	public string functionName;

	void onFinishAnim(){
		if (target == null) {
			target = GameObject.Find("ColliderDrag");
		}
		target.SendMessage (functionName);
	}
}
