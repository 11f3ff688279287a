/*
 * Button handler whose gotoHomeCollection loads scene build index 8.
 */
using UnityEngine;

public class MoreAppsButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public void gotoHomeCollection()
	{
		Application.LoadLevel(8);
	}
}
