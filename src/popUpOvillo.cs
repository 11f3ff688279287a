/*
 * Closing calls managerOvillo.closePopUp before destroying the popup; confirm does the same as
 * cancel.
 */
using UnityEngine;

public class popUpOvillo : PopUpHome {
	
	protected override void destroyObject(){
		GameObject.Find("UI Root").GetComponent<UIRootScene3b>().managerOvillo.closePopUp();
		Destroy(gameObject);
	}
	
	protected override void touchConfirm(){	
		touchCancel();		
	}
	
}
