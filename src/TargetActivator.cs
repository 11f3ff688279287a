using UnityEngine;

public class TargetActivator : MonoBehaviour
{
	void Awake ()
	{
		// Runs in Awake so PopUpPrincipal has activador before any Start reads it.
		GetComponent<PopUpPrincipal> ().activador = GameObject.FindGameObjectWithTag ("activador");
	}
	
	void Start ()
	{
	}

	
	// Update is called once per frame
	void Update ()
	{
	}
}
