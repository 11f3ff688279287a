using UnityEngine;

/// <summary>
/// Draggable toy kept inside a fixed local rectangle; it can be swapped for another toy and plays
/// an animation and sound when touched.
/// </summary>
public class ManagerJuguete : UIDragDropItem
{
	private string jugueteSelected;
	
	private Transform myTransform;
	
	public Transform pupilas;
	
	public float xLeftLimit = -655f;
	public float xRightLimit = 23f;
	
	public float yUpperLimit = 935;
	public float yBottomLimit = -51;
	
	Animation animatorJuguete;
	Animator animatorBebe;
	
	private AudioSource AS;

	void Awake()
	{
		myTransform = transform;
		animatorJuguete = gameObject.GetComponent<Animation>();
		animatorBebe = GameObject.FindWithTag("nino_negro").GetComponent<Animator>();
		AS = GetComponent<AudioSource>();
	}
	
	void Update()
	{	
		// Clamped every frame, so positions set by dragging or from elsewhere are pulled back into
		// bounds.
		checkDragLimit();
	}

	public void changeJuguete(GameObject go)
	{
		// Cached again here because this may be called before Awake has run on this object.
		myTransform = this.transform;
		animatorJuguete = gameObject.GetComponent<Animation>();
		AS = GetComponent<AudioSource>();
		Debug.Log ("Cambio el juguete a "+go.name);
		// Selecting the current toy again does nothing.
		if (jugueteSelected != go.name)
		{
			jugueteSelected = go.name;

			UI2DSprite ui2DSprite = gameObject.GetComponent<UI2DSprite>();
			
			Sprite sprite = Resources.Load<Sprite> ("Sprites/juguetes/" + jugueteSelected);

			Resources.UnloadAsset(ui2DSprite.sprite2D);
			Resources.UnloadAsset(ui2DSprite.mainTexture);

			ui2DSprite.sprite2D = sprite;
			// Toys differ in size, so the widget is resized to the new sprite.
			ui2DSprite.MakePixelPerfect();

			// PLAY SOUND
			animatorJuguete.Play("muneco_touch");
			
			
			AudioClip audio = Resources.Load("Sounds/fx_otros/fx_"+jugueteSelected) as AudioClip;
			
			// Toys without a matching sound clip are silent; the previous clip stays on the source
			// for OnPress.
			if ( audio != null )
			{
				AS.clip = audio;
				AS.Play();
			}
		}
	}

	public void borrarJuguete()
	{
		// Only clears the sprite; the object stays and can still be dragged.
		if (myTransform != null)
		{
			myTransform.GetComponent<UI2DSprite>().sprite2D = null;
			jugueteSelected = string.Empty;
		}
	}
	
	/// <summary>
	/// Reproduces the base drag start instead of calling it, so the baby can be made to smile
	/// first.
	/// </summary>
	protected override void OnDragDropStart ()
	{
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
	
	protected override void OnDragDropMove (Vector3 delta)
	{
		base.OnDragDropMove (delta);
	}
	
	protected override void OnDragDropRelease (GameObject surface)
	{
		// Cleared before the base release so the baby stops smiling even if the release handling
		// destroys or moves the item.
		animatorBebe.SetBool("bebeSonrie", false);
		base.OnDragDropRelease(surface);
	}

	/// <summary>
	/// With the defaults the local position is kept within x -655..23 and y -51..935; an x of 100
	/// becomes 23.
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
			animatorJuguete.Play("muneco_touch");
			AS.Play();
		}
	}
}
