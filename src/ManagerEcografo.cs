/*
 * Runs a draggable NGUI item that must be held over the ecografia_collider_neutral collider for
 * more than four seconds to reveal one of two child objects, chosen by the sexNina flag. Awake
 * caches objects found under "UI Root". show and hide slide the item in and out with iTween and
 * switch the target collider on and off. The drag callbacks and collision events share isDragging,
 * isCollisioning and timer to drive the reveal, and hideBabe clears isShowed so the next show
 * starts over.
 */
using UnityEngine;

public class ManagerEcografo : UIDragDropItem {

	private float NumberOfSecondsToWait;
	private float timer;
	protected bool isDragging;
	protected bool isVisible;
	private bool sexNina;
	private Vector3 positionInit;
	private GameObject pensamiento;
	protected bool isShowed;
	private BoxCollider boxCollider;
	private BoxCollider ecografiaBC;
	private bool isCollisioning;

	private AnalyticsExcluyentChecker analyticsEC;

	void Awake() {
		NumberOfSecondsToWait = 4;
		timer = 0;
		isDragging = false;
		mTrans = transform;

		isVisible = false;
		// Saved so hide can tween the item back to its starting local position.
		positionInit = transform.localPosition;
		pensamiento = GameObject.Find("UI Root").transform.FindChild("ecografia_pensamiento").gameObject;
		ecografiaBC = GameObject.Find("UI Root").transform.FindChild("ecografia_collider_neutral").GetComponent<BoxCollider>();
		isShowed = false;
		boxCollider = GetComponent<BoxCollider>();
		isCollisioning = false;
		sexNina = GameObject.Find ("UI Root").GetComponent<UIManager>().isSexNina();

		// analíticas
		analyticsEC = gameObject.GetComponent<AnalyticsExcluyentChecker>();
	}
	
	// Update is called once per frame
	void Update () {
		// The timer only advances while both flags hold. At 60 frames per second it passes 4 after
		// about 240 frames; it then resets and showBabe runs once, because isShowed is now true.
		if (isDragging && isCollisioning) {
			timer += Time.deltaTime;
			if (!isShowed && timer > NumberOfSecondsToWait) {
				timer = 0;
				showBabe ();
			}
		}
    }

	protected override void OnDragDropStart ()
	{	
		// Picking the item up while it already overlaps the target starts the pensamiento
		// animation that OnCollisionEnter would otherwise start.
		if (!isShowed && isCollisioning) {
			startAnimation ();
		}
		isDragging = true;
		base.OnDragDropStart ();

			// After the base start, the item goes back under mParent, and its collider grows to
			// 100 by 100 for the drag.
			transform.parent = mParent;
		boxCollider.size = new Vector2 (100, 100);
		boxCollider.enabled = true;
		

	}
	protected override void OnDragDropMove (Vector3 delta)
	{
		// Moves by the raw delta and does not call the base move.
		mTrans.localPosition += delta;

	}
	
	protected override void OnDragDropRelease (GameObject surface)
	{
		// Dropping resets the timer, so the four seconds must pass within a single drag.
		timer = 0;
		isDragging = false;
		if (!isShowed) {
			pensamiento.animation.Play ("boc_reset");
		}
		// Restores the collider to the sprite's local size after the enlarged drag collider.
		boxCollider.size = ((UI2DSprite)transform.GetComponent("UI2DSprite")).localSize;
		base.OnDragDropRelease (surface);
	}

	void OnCollisionEnter(Collision collision) {
		// Contact counts only during a drag and before the reveal.
		if (collision.transform.name == "ecografia_collider_neutral" && !isShowed && isDragging) {
			isCollisioning = true;
			startAnimation ();
		}

	}

	void OnCollisionExit (Collision collision) {
		// Leaving the target before the reveal clears the timer and resets the animation.
		if (collision.transform.name == "ecografia_collider_neutral" && !isShowed && isDragging && isCollisioning) {
			isCollisioning = false;
			timer = 0;
			pensamiento.animation.Play ("boc_reset");
		}
	}

	public void show() {
		ecografiaBC.enabled = true;
		isVisible = true;
		isCollisioning = false;
		isDragging = false;
		// Collision and drag flags are cleared so a new show starts fresh. iTween sends
		// enableCollider to this object when the 0.5 second move ends.
		iTween.MoveTo (this.gameObject, iTween.Hash("time", 0.5f, "position" , new Vector3 (180, 0, 0), "islocal", true, "onComplete", "enableCollider", "onCompleteTarget", this.gameObject));
		pensamiento.animation.Play("boc_entrar");
		
		// analíticas
		if(analyticsEC != null) {
			analyticsEC.selectItem();
		}
	}

	public void hide() {
		// The isVisible guard keeps repeated hides from replaying the exit tween or animation.
		if (isVisible) {
			ecografiaBC.enabled = false;
			iTween.MoveTo (this.gameObject, iTween.Hash("time", 0.5f, "position" , positionInit, "islocal", true, "onComplete", "hideBabe", "onCompleteTarget", this.gameObject));
			isVisible = false;
			pensamiento.animation.Play("boc_salir");
		}
	}

	public void showBabe() {
		isShowed = true;
		// Only one of the two children is activated, chosen by the flag read once in Awake.
		if (sexNina) {
			transform.FindChild("Panel_Ecografo").FindChild("ecografia_nina").gameObject.SetActive(true);
		} else {
			transform.FindChild("Panel_Ecografo").FindChild("ecografia_nino").gameObject.SetActive(true);
		}
	}

	private void hideBabe() {
		isShowed = false;
		if (sexNina) {
			transform.FindChild("Panel_Ecografo").FindChild("ecografia_nina").gameObject.SetActive(false);
		} else {
			transform.FindChild("Panel_Ecografo").FindChild("ecografia_nino").gameObject.SetActive(false);
		}
	}

	private void startAnimation() {
		if(sexNina) {
			pensamiento.animation.Play ("boc_girl");
		} else {
			pensamiento.animation.Play ("boc_boy");
		}
	}
}
