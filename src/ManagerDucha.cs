/*
 * Handles shower collisions by tag. Dirt is cleaned one step, and a crying or angry baby switches
 * to smiling. Water objects get wetted, and soap objects are destroyed.
 */
using UnityEngine;

public class ManagerDucha : MonoBehaviour
{
	Animator animatorBebe;

	// Use this for initialization
	void Start ()
	{
		animatorBebe = GameObject.FindWithTag("nino_negro").GetComponent<Animator>();
	}
	
	void OnCollisionEnter (Collision collision)
	{
		string collisionTag = collision.gameObject.tag;

		if ( collisionTag == "suciedad" )
		{
			// Only layer 0 is checked, and any other state keeps playing, including idle_enfadado,
			// which the sponge does handle.
			if ( animatorBebe.GetCurrentAnimatorStateInfo(0).IsName("bebe_negro_llora") ||
			     animatorBebe.GetCurrentAnimatorStateInfo(0).IsName("bebe_enfadado") )
			{
				animatorBebe.Play("bebe_sonrie");
			}
			ManagerSuciedad managerSuciedad = collision.gameObject.GetComponent<ManagerSuciedad>();

			managerSuciedad.cleanSuciedad();
		}
		else if ( collisionTag == "agua" )
		{
			ManagerAgua managerAgua = collision.gameObject.GetComponent<ManagerAgua>();

			managerAgua.mojar();
		}
		else if ( collisionTag == "jabon")
		{
			Destroy(collision.gameObject);
		}
	}
}
