/*
 * Button handler that loads the scene at build index 1 on goToHome.
 */
using UnityEngine;

public class MainButtonHomeCollection : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public void goToHome()
	{
        Application.LoadLevel(1);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
