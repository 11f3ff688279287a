/*
 * Handles a draggable NGUI item that, when picked up, enlarges its collider, rotates, plays a
 * sound and starts the pantalla animation, then reacts to touching the HeartMum and HeartSon
 * colliders under "Madre". OnDragDropStart repeats the base class's start steps itself and
 * reparents the item under "UI Root". Release disables the item's collider and both heart
 * colliders and tweens the item home. finishEnterAnimation turns the heart colliders back on.
 * finishExitAnimation restores the item's collider and calls activarPataditas on ManagerMadre.
 */
using UnityEngine;

public class ManagerEstetoscopio : UIDragDropItem {

	private Transform parentEstetoscopio;
	private GameObject uiRoot;
	Vector3 estetoscopioCollider;
	Vector3 estetoscopioPosition;
	GameObject pantalla;
	BoxCollider boxCollider;

	private AnalyticsExcluyentChecker analyticsEC;

	void Awake() {
		uiRoot = GameObject.Find ("UI Root");
		pantalla = uiRoot.transform.FindChild("estetoscopio_pantalla").gameObject;
		parentEstetoscopio = transform.parent;
		boxCollider = GetComponent<BoxCollider>();
		// Home local position, used by the release tween.
		estetoscopioPosition = transform.localPosition;

		// analíticas
		analyticsEC = gameObject.GetComponent<AnalyticsExcluyentChecker>();
	}
	
	protected override void OnDragDropStart ()
	{
			
		// The scene root is told about the touch first, before any drag state changes.
		uiRoot.GetComponent<UIRootScene2> ().touchEstetoscopio (gameObject);
		// Disable the drag scroll view script
		if (mDragScrollView != null) mDragScrollView.enabled = false;
		
		// Remember the touch ID
		mTouchID = UICamera.currentTouchID;

		// Remember the parent before we modify it
		mParent = mTrans.parent;
		
		// Find the current root
		mRoot = NGUITools.FindInParents<UIRoot>(mParent);
		
		// Find the current grid or table
		mGrid = NGUITools.FindInParents<UIGrid>(mParent);
		mTable = NGUITools.FindInParents<UITable>(mParent);
		
		// Reparent to the drag and drop root
		if (UIDragDropRoot.root != null) mTrans.parent = UIDragDropRoot.root;
		
		// Z is set to zero after reparenting.
		Vector3 pos = mTrans.localPosition;
		pos.z = 0f;
		mTrans.localPosition = pos;

		// Mark the parent (and this object) as changed
		NGUITools.MarkParentAsChanged(gameObject);
		
		if (mTable != null) mTable.repositionNow = true;
		
		if (mGrid != null) mGrid.repositionNow = true;

		// animaciones
		pantalla.animation.Play("estetoscopio_entrar");
		transform.parent = uiRoot.transform;
		// The item jumps to the point of the last touch hit, so it sits under the finger.
		transform.position = UICamera.lastHit.point;
		Vector3 size = Vector3.one;
		size.x = 100;
		size.y = 100;
		// The original collider size is saved before it is replaced by 100 by 100, so
		// enableCollider can restore it. The center moves to the collider_position child.
		estetoscopioCollider = boxCollider.size;
		boxCollider.size = size;
		boxCollider.center = transform.FindChild("collider_position").localPosition;
		iTween.RotateTo (gameObject, new Vector3 (transform.rotation.x, transform.rotation.y, 90), 1);
		audioSource.Play ();
		
	}

	protected override void OnDragDropRelease (GameObject surface)
	{
		base.OnDragDropRelease (surface);
	
		// These colliders stay off until finishExitAnimation and finishEnterAnimation turn them
		// back on, so no heart contact can fire while the item returns.
		boxCollider.enabled = false;
		uiRoot.transform.FindChild("Madre/HeartSon").GetComponent<BoxCollider>().enabled = false;
		uiRoot.transform.FindChild("Madre/HeartMum").GetComponent<BoxCollider>().enabled = false;
		pantalla.animation.Play("estetoscopio_salir");
		transform.parent = parentEstetoscopio.transform;
		iTween.RotateTo(gameObject, Vector3.zero, 0.5f);
		iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "position", estetoscopioPosition, "islocal", true));
		
		// analíticas
		if(analyticsEC != null) {
			analyticsEC.selectItem();
		}
	}

	private void enableCollider() {
		// Restores the size saved at drag start. If no drag has started yet, estetoscopioCollider
		// is still the default zero vector.
		boxCollider.size = estetoscopioCollider;
		boxCollider.center = Vector3.zero;
		boxCollider.enabled = true;
		uiRoot.transform.FindChild ("Madre").GetComponent<ManagerMadre>().activarPataditas();
	}

	void OnCollisionEnter(Collision collision) {
		// The two contact animations only start when pantalla is playing nothing, so an enter or
		// exit animation is not cut off.
		if (!pantalla.animation.isPlaying) {
			if (collision.transform.name == "HeartMum") {
				pantalla.animation.Play ("estetos_latido_madre");
			} else if (collision.transform.name == "HeartSon") {
				pantalla.animation.Play ("estetos_latido_nino");
			}
		}
    }

	void OnCollisionExit(Collision collision) {
		if (collision.transform.name == "HeartMum" || collision.transform.name == "HeartSon") {
			// The reset is skipped during the exit animation so that animation plays to its end.
			if(!pantalla.animation.IsPlaying ("estetoscopio_salir")) {
				pantalla.animation.Play ("estetos_reset");
			}
		}
	}

	public void finishExitAnimation() {
		pantalla.animation.Play ("estetos_reset");
		enableCollider ();
	}

	public void finishEnterAnimation() {
		uiRoot.transform.FindChild("Madre/HeartSon").GetComponent<BoxCollider>().enabled = true;
		uiRoot.transform.FindChild("Madre/HeartMum").GetComponent<BoxCollider>().enabled = true;
		// Stopping the enter animation leaves pantalla idle, which lets OnCollisionEnter start a
		// contact animation.
		pantalla.animation.Stop ();
	}
}
