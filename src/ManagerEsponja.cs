/*
 * Handles sponge trigger contacts. Entering a soap zone spawns one soap child from the
 * Prefabs/jabon prefab. Touching dirt hides the dirt at once and turns a crying or angry baby to
 * smiling.
 */
using UnityEngine;

public class ManagerEsponja : MonoBehaviour
{
	private Animator animatorBebe;

	private GameObject hijoJabon;
	// Use this for initialization
	void Start ()
	{
		animatorBebe = GameObject.FindWithTag("nino_negro").GetComponent<Animator>();
		hijoJabon = Resources.Load("Prefabs/jabon") as GameObject;
	}
	
	void OnTriggerEnter (Collider collision)
	{
		string collisionTag = collision.gameObject.tag;
		
		switch(collisionTag)
		{
			case "zonaJabonosa" :
				// A zone that already has any child gets none, so repeated passes add at most one
				// soap.
				if (collision.gameObject.transform.childCount == 0)
				{
					GameObject child = NGUITools.AddChild(collision.gameObject, hijoJabon);
					child.transform.localPosition = Vector3.zero;
				}
			break;

			case "suciedad" :
				if ( animatorBebe.GetCurrentAnimatorStateInfo(0).IsName("bebe_negro_llora") ||
					 animatorBebe.GetCurrentAnimatorStateInfo(0).IsName("bebe_enfadado") ||
				     animatorBebe.GetCurrentAnimatorStateInfo(0).IsName("idle_enfadado") )
				{
					animatorBebe.Play("bebe_sonrie");
				}
				// hideSuciedad sets alpha straight to zero, unlike the step-by-step cleanSuciedad
				// that the shower and towel use.
				collision.gameObject.GetComponent<ManagerSuciedad>().hideSuciedad();
			break;
		}
	}
}
