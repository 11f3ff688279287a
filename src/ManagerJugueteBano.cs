using UnityEngine;

/// <summary>
/// Bath version of the draggable toy; it is driven by an Animator and has no swapping.
/// </summary>
public class ManagerJugueteBano : UIDragDropItem
	{
	private string jugueteSelected;

	private Transform myTransform;

	public float xLeftLimit = -655f;
	public float xRightLimit = 23f;
	
	public float yUpperLimit = 935f;
	public float yBottomLimit = -51f;

	Animator animatorJuguete;
	Animator animatorBebe;

	private AudioSource AS;
	
	void Awake()
	{
		myTransform = transform;
		animatorJuguete = gameObject.GetComponent<Animator>();
		animatorBebe = GameObject.FindWithTag("nino_negro").GetComponent<Animator>();
		AS = GetComponent<AudioSource>();
	}
	
	void Update()
	{	
		// Clamped every frame, not only while dragging.
		checkDragLimit();
	}

	protected override void OnDragDropStart ()
	{
		// Same drag start as the base, with the baby set to smile first.
		animatorBebe.SetBool("bebeSonrie", true);
		// Disable the drag scroll view
		if (mDragScrollView != null) mDragScrollView.enabled = false;
		
		// Disable the collider so that it doesn't hit other widgets
		if ( mCollider != null ) mCollider.enabled = false;
		
		// Remember the touch ID to match it with onDragDropEnd
		mTouchID = UICamera.currentTouchID;
		
		// Important! If we don't do this, while we're dragging this object the scroll view may try to pan instead.
		mParent = mTrans.parent;
		mRoot = NGUITools.FindInParents<UIRoot>(mParent);
		mGrid = NGUITools.FindInParents<UIGrid>(mParent);
		mTable = NGUITools.FindInParents<UITable>(mParent);
		
		// If we found a drop root, notify it that a drag has started
		if (UIDragDropRoot.root != null) NGUITools.MarkParentAsChanged(gameObject);
		
		// Our parent table and grid should reposition themselves
		if (mTable != null) mTable.repositionNow = true;
		if (mGrid != null) mGrid.repositionNow = true;
	}

	protected override void OnDragDropRelease (GameObject surface)
	{
		// Smile is cleared before the base release runs.
		animatorBebe.SetBool("bebeSonrie", false);
		base.OnDragDropRelease(surface);
	}

	/// <summary>
	/// Defaults keep the local position within x -655..23 and y -51..935.
	/// </summary>
	void checkDragLimit()
	{
		Vector3 actualPosition = myTransform.localPosition;
		
		// Check axis X
		if (actualPosition.x > xRightLimit)
		{
			actualPosition.x = xRightLimit;
		}
		else if (actualPosition.x < xLeftLimit)
		{
			actualPosition.x = xLeftLimit;
		}
		
		if (actualPosition.y > yUpperLimit)
		{
			actualPosition.y = yUpperLimit;
		}
		else if (actualPosition.y < yBottomLimit)
		{
			actualPosition.y = yBottomLimit;
		}
		
		myTransform.localPosition = actualPosition;
	}
	
	private void OnPress(bool press)
	{
		if (press)
		{
			animatorBebe.Play("bebe_sonrie");
			// Each toy needs an Animator state named after its GameObject plus "_touch".
			animatorJuguete.Play(gameObject.name + "_touch");
			AS.Play();
		}
	}
}
