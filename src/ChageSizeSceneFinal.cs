/*
 * Scales the UIRoot manual height so the screen width maps to 1536 units.
 */
using UnityEngine;

public class ChageSizeSceneFinal : MonoBehaviour {
	
	private int medida;

	void OnEnable(){		
		medida = (Screen.height * 1536) / Screen.width;
		GetComponent<UIRoot> ().manualHeight = medida;
	}
	
	void Update () {	
	}
}
