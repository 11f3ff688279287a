/*
 * Shows a particle prefab under the menu item while it is dragged, with the item's sprite made
 * transparent, and on release removes the particles and makes the sprite opaque again.
 */
using UnityEngine;

public class DuchaDraggable : MenuItemDraggable {

    private GameObject myGameObject;
    private UI2DSprite spriteDuchaMenu;
    private GameObject duchaParticulas;
	private Vector3 originalScale;
    // Use this for initialization
    protected override void Start()
    {
        spriteDuchaMenu = gameObject.GetComponentInChildren<UI2DSprite>();
        myGameObject = gameObject;
        base.Start();
    }

    protected override void OnDragDropStart()
    {
        spriteDuchaMenu.alpha = 0;
        base.OnDragDropStart();
        boxCollider.enabled = false;
        // A new prefab instance is added on every drag start and kept in duchaParticulas so the
        // release handler can destroy it.
        duchaParticulas = NGUITools.AddChild(myGameObject, Resources.Load("Prefabs/2_ducha_02") as GameObject);
    }
	
	protected override void OnDragDropRelease(GameObject surface){
		
		Destroy(duchaParticulas);
		spriteDuchaMenu.alpha = 1;
		base.OnDragDropRelease(surface);
	}
	
}
