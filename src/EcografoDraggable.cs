/*
 * Drag item whose sprite is shown again on release; ActivarEcografo hides the scene's UI through
 * UIRootScene2, switches the scene camera status and plays this object's Hide animation.
 */
using UnityEngine;

public class EcografoDraggable : UIDragDropItem {

	private int statusCamera;
	private GameObject myGameObject;
    private UI2DSprite myUI2DSprite;
    private GameObject uiRoot;
    private UIRootScene2 uiRoot2;
	private GameObject ecografo;

	// Use this for initialization
	protected override void Start ()
	{
		uiRoot = GameObject.Find ("UI Root");
		uiRoot2 = uiRoot.GetComponent<UIRootScene2>();
		ecografo = GameObject.Find("m_ecografo");
		// Cached at start, but ActivarEcografo reads the status again before using it.
		statusCamera = uiRoot2.statusCamera;
		myGameObject = gameObject;
		myUI2DSprite = myGameObject.GetComponent<UI2DSprite>();
		base.Start ();
	}

	protected override void OnDragDropRelease(GameObject surface)
	{
		myUI2DSprite.enabled = true;
		base.OnDragDropRelease (surface);
	}

	/// <summary>
	/// Public entry so other scripts can end a drag through the protected release handler.
	/// </summary>
	public void forceOnDragRelease(GameObject surface){
		OnDragDropRelease(surface);
	}
	
	public void ActivarEcografo(){
		
		Debug.Log ("Inicia Entrada");
		uiRoot2.hideAll ();
		 
		 // Toggles between camera status 1 and 0 from the scene's current status.
		 statusCamera = uiRoot2.statusCamera;
		 if(statusCamera!=1) uiRoot2.setStatusCamera(1);
		 else uiRoot2.setStatusCamera(0);
		 myGameObject.GetComponent<Animator>().Play("Hide");
		
	}
	
}
