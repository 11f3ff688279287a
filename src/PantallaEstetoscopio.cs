using UnityEngine;

/// <summary>
/// Receives animation events from the stethoscope screen and forwards them to its manager.
/// </summary>
public class PantallaEstetoscopio : MonoBehaviour {

	public ManagerEstetoscopio managerDestino;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void finishAnimationEnter(){
		managerDestino.finishEnterAnimation();
	}
	void finishAnimationExit(){
		managerDestino.finishExitAnimation();
	}

}
