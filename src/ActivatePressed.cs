/*
 * Turns a UI2DSprite on when selected and off otherwise, using the one on the assigned selected
 * object if set, else its own.
 */
using UnityEngine;

public class ActivatePressed : MonoBehaviour
{
	public GameObject selected;
	public void Selected(bool isSelected){
		if (isSelected) {
			if(selected == null){
				gameObject.GetComponent<UI2DSprite>().enabled = true;
			}else{
				selected.GetComponent<UI2DSprite>().enabled = true;
			}
		} else {
			if(selected == null){
				gameObject.GetComponent<UI2DSprite>().enabled = false;
			}else{
				selected.GetComponent<UI2DSprite>().enabled = false;
			}
		}
	}
}
