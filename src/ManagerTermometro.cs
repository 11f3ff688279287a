/*
 * Drag-and-drop thermometer held against the mother's mouth. Starting a drag notifies
 * UIRootScene2, moves the item under the UI root with a shrunken collider at its tip, and plays
 * the mother's thermometer pose. Touching the object named "Boca" starts an eight-second timer in
 * Update, which then forces a release. Release tweens the item back to the spot captured in Awake
 * with its collider off. When the tween ends, enableCollider restores the collider and starts the
 * mother's kicks.
 */
using UnityEngine;

/*	Código copiado desde: [UIDragDropItem.cs]*/
public class ManagerTermometro : UIDragDropItem {

	private float NumberOfSecondsToWait;
	private float timer;
	private bool isAnimationEnd;
	private bool isTouching;
	private Transform parentTermo;
	private GameObject uiRoot;
	private Vector3 termoCollider;
	private Vector3 termoPosition;
	private BoxCollider boxCollider;
	private Animator animatorMadre;
	private GameObject baseObjeto;
	private AnalyticsExcluyentChecker analyticsEC;

	void Awake()
	{
		NumberOfSecondsToWait = 8;
		timer = 0;
		parentTermo = transform.parent;
		// The home parent and local position are captured once here, and every release returns the
		// item to them.
		termoPosition = transform.localPosition;
		isTouching = false;
		uiRoot = GameObject.Find("UI Root");
		boxCollider = GetComponent<BoxCollider>();
		baseObjeto = transform.FindChild("base").gameObject;
		analyticsEC = gameObject.GetComponent<AnalyticsExcluyentChecker>();
	}

	// Update is called once per frame
	void Update () {
		if(animatorMadre == null){
			// The drag and collision handlers use animatorMadre, so they rely on this lookup
			// having run in an earlier Update.
			GameObject mom_gameObject = uiRoot.transform.FindChild("Madre").gameObject;
			animatorMadre = mom_gameObject.GetComponent<Animator>();
		}
		if(isTouching == true){
			timer += Time.deltaTime;
			if(timer > NumberOfSecondsToWait){
				// Forced release with a null surface; the disabled collider sends no exit, so the
				// touch ends here.
				OnDragDropRelease (null);
				isTouching = false;
				timer = 0;
			}
		}
	}

	protected override void OnDragDropStart ()
	{
		// This override does not call the base start; it repeats the base re-parenting steps and
		// then moves the item under the UI root at the touch point, 100 units higher.
		uiRoot.GetComponent<UIRootScene2>().touchTermometro();

		animatorMadre.Play("madre_termometro");

		if (mDragScrollView != null) mDragScrollView.enabled = false;
		
		// Re-parent the item
		mTouchID = UICamera.currentTouchID;
		mParent = mTrans.parent;
		mRoot = NGUITools.FindInParents<UIRoot>(mParent);
		mGrid = NGUITools.FindInParents<UIGrid>(mParent);
		mTable = NGUITools.FindInParents<UITable>(mParent);
		
		if (UIDragDropRoot.root != null)
			mTrans.parent = UIDragDropRoot.root;

		Vector3 pos = mTrans.localPosition;
		pos.z = 0f;
		mTrans.localPosition = pos;
		
		NGUITools.MarkParentAsChanged(gameObject);
		
		if (mTable != null) mTable.repositionNow = true;
		if (mGrid != null) mGrid.repositionNow = true;
		
		transform.parent = uiRoot.transform;
		transform.position = UICamera.lastHit.point;
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 100, transform.localPosition.z);
		// Only a tenth of the collider's width and height stays active, centred on the
		// "collider_position" child, so a 200 by 400 box becomes 20 by 40 and only the tip meets
		// the mouth. The full size is kept in termoCollider for enableCollider.
		Vector3 tam = new Vector3(boxCollider.size.x/10, boxCollider.size.y/10, boxCollider.size.z);
		termoCollider = boxCollider.size;
		boxCollider.size = tam;
		boxCollider.center = transform.FindChild("collider_position").localPosition;

		audioSource.Play();

		if (analyticsEC != null) 
		{
			analyticsEC.selectItem();
		}
	}
	
	protected override void OnDragDropRelease (GameObject surface)
	{
		animation.Play("termometro_show");

		animatorMadre.Play("idle2");

		// Marks that the item was released, so OnCollisionExit plays idle2 instead of restarting
		// the thermometer pose.
		isAnimationEnd = true;

		base.OnDragDropRelease(surface);

		// With the collider off and zero-sized, the returning item cannot collide during the
		// half-second tween. iTween calls enableCollider on this object when the move completes.
		boxCollider.enabled = false;
		boxCollider.size = Vector3.zero;
		transform.parent = parentTermo.transform;

		iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "position", termoPosition, "islocal", true, "onComplete", "enableCollider", "onCompleteTarget", gameObject));
	}
	void enableCollider(){
		boxCollider.size = termoCollider;
		boxCollider.center = Vector3.zero;

		boxCollider.enabled = true;

		GameObject mom_gameObject = uiRoot.transform.FindChild("Madre").gameObject;
		mom_gameObject.GetComponent<ManagerMadre>().activarPataditas();
	}

	void OnCollisionEnter(Collision collision) {
		if(collision.transform.name == "Boca"){
			// Contact with the mouth starts the Update timer, clears the release mark and hides
			// the base sprite by setting its alpha to 0.
			isTouching = true;

			isAnimationEnd = false;

			Color col = baseObjeto.GetComponent<UI2DSprite>().color;
			col.a = 0;
			baseObjeto.GetComponent<UI2DSprite>().color = col;

			animatorMadre.Play("madre_termometro_03");

			
		}
	}
	void OnCollisionExit(Collision collision) {
		if(collision.transform.name == "Boca"){
			// Leaving the mouth before release restarts the show animation and the pose. Either
			// way, the timer starts over for the next contact.
			if(!isAnimationEnd){
				animation.Play("termometro_show");

				animatorMadre.Play("madre_termometro");
			}else {
				animatorMadre.Play("idle2");
			}
			isTouching = false;
			isAnimationEnd = false;
			timer = 0;
		}

	}

	private void reset_show(){
		animation.Play("termometro_show");
	}
}
