/*
 * Renames the button on awake to BtnShop plus the loaded level's index.
 */
using UnityEngine;

public class ChangeShopButtonName : MonoBehaviour {

	public GameObject boton;
	
	void Awake(){
		boton.name = "BtnShop"+Application.loadedLevel;
		Debug.Log("+++++++++++++++++++++++++++++++ Nombre del Boton"+boton.name);
	}
	
	void Update () {
	
	}
}
