/*
 * When the comb collides with a hair object, that hair's messiness drops one level through
 * changePelo with Peinado.
 */
using UnityEngine;

public class ManagerPeine : MonoBehaviour
{	
	void OnCollisionEnter (Collision collision)
	{
		string collisionTag = collision.gameObject.tag;
		
		switch(collisionTag)
		{
		case "pelo":
			ManagerPelo managerPelo = collision.gameObject.GetComponent<ManagerPelo>();
			managerPelo.changePelo(ManagerPelo.PeloStates.Peinado);
			break;
		}
	}
}
