using UnityEngine;

public class TargetMenuPop : MonoBehaviour
{
	void Awake ()
	{
		// Button messages go to the object named "UI Root", resolved in Awake before any click.
		GetComponent<UIButtonMessage> ().target = GameObject.Find("UI Root");
	}
	
	void Start ()
	{
	}

	
	// Update is called once per frame
	void Update ()
	{
	}
}
