/*
 * Shows one randomly chosen child of this object as the mother's current craving, with appear and
 * disappear animations. getNumAntojo exposes the chosen child index so drops can be matched.
 */
using UnityEngine;

public class ManagerPensamientoComida : MonoBehaviour
{
	int numAntojos;
	int antojoSelected;
	Animation antojo;


	
	void Awake()
	{

	}

	//-- Métodos Utilizables

	
	public void showAntojo()
	{
		getAntojo();

		if(antojo != null)
		{
			gameObject.transform.parent.gameObject.SetActive(true);
			antojo.gameObject.SetActive(true);
			Debug.Log(antojo.gameObject.name);
			antojo.Play("antojo_aparecer");
		}
	}
	
	public void hideAntojo()
	{
		if(antojo != null)
		{
			gameObject.transform.parent.gameObject.SetActive(true);
			antojo.gameObject.SetActive(false);
			antojo.Play("antojo_desaparecer");
		}
	}
	
	public int getNumAntojo()
	{
		return antojoSelected;
	}



	public void getAntojo()
	{
		numAntojos = transform.childCount;


		Debug.Log(numAntojos);
		// Integer Random.Range excludes the maximum, so three children give an index of 0, 1 or 2.
		antojoSelected = Random.Range(0, numAntojos);

		Debug.Log(antojoSelected);
		antojo = transform.GetChild(antojoSelected).GetComponent<Animation>();
	}
}
