/*
 * Drag-drop item that caches the scene's UI Root controller and its own sprite at start, shows the
 * sprite again on release, and on activation hides all UI, toggles the controller's camera status
 * and plays Hide.
 */
using UnityEngine;

public class EcografiaDraggable : UIDragDropItem {
    
	private int statusCamera;
	
	private GameObject myGameObject;
	private UI2DSprite myUI2DSprite;
	
	private GameObject uiRoot;
	private UIRootScene2 uiRoot2;
	private GameObject ecografo;

	protected override void Start(){
		
		uiRoot = GameObject.Find("UI Root");
		uiRoot2 =uiRoot.GetComponent<UIRootScene2>();
		ecografo = GameObject.Find("m_ecografo");
		
		statusCamera = uiRoot2.statusCamera;
		
		myGameObject = gameObject;
		myUI2DSprite = myGameObject.GetComponent<UI2DSprite>();
		
		base.Start();
	}
	
	/// <summary>
	/// Re-enables the sprite before the base release handling runs.
	/// </summary>
	protected override void OnDragDropRelease (GameObject surface){
		myUI2DSprite.enabled = true;
		base.OnDragDropRelease(surface);
	}
	
	/// <summary>
	/// Lets other code trigger the same release path without a drag.
	/// </summary>
	public void forceOnDragRelease (GameObject surface){
		OnDragDropRelease(surface);
	}
	
	public void ActivarEcografo(){
		Debug.Log ("Inicia Entrada");
		uiRoot2.hideAll();
		
		// Switches between statuses 1 and 0 from the scene's current status.
		statusCamera = uiRoot2.statusCamera;
		if(statusCamera != 1){
		uiRoot2.setStatusCamera(1);
		}else{
		uiRoot2.setStatusCamera(0);
		}
		myGameObject.GetComponent<Animator>().Play("Hide");
	}		
}
