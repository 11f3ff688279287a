using UnityEngine;

/// <summary>
/// Holder for a mobile prefab that can be replaced, dragged within bounds and touched to play
/// animation and sound.
/// </summary>
public class ManagerMovil : UIDragDropItem
{
	private GameObject currentMovil;
	private GameObject movilPadre;

	private Transform myTransform;

	/// <summary>
	/// Either one resource path, or a path prefix, a semicolon and comma separated suffixes, one of
	/// which is picked at random.
	/// </summary>
	public string clipsRandom;

	private BoxCollider boxCollider;
	
	public float xLeftLimit = -725f;
	public float xRightLimit = 725f;
	
	public float yUpperLimit = 1265;
	public float yBottomLimit = 950;

	private Animator animatorBebe;
	
	private AudioSource AS;
	
	void Awake()
	{
		myTransform = transform;
		// Starts with a zero-size collider so nothing can be touched or dragged before a mobile is
		// set.
		gameObject.AddComponent<BoxCollider>();
		boxCollider = gameObject.GetComponent<BoxCollider>();
		boxCollider.size = Vector3.zero;

		animatorBebe = GameObject.FindWithTag("nino_negro").GetComponent<Animator>();
		AS = GetComponent<AudioSource>();
	}
	
	void Update()
	{	
	}

	public void setMovil( GameObject go)
	{
		string fileName = go.name;

		if (currentMovil != null)
		{
			// Destroy is deferred to the end of the frame, so the old child still exists while the
			// new one is added.
			Destroy(currentMovil);
		}

		currentMovil = NGUITools.AddChild(gameObject, Resources.Load("Prefabs/" + fileName) as GameObject);

		BoxCollider movilBoxCollider = currentMovil.GetComponent<BoxCollider>();
		// The prefab's own collider is turned off and its size and centre copied to this holder,
		// so touches and drags hit the holder.
		movilBoxCollider.enabled = false;

		boxCollider.size = new Vector3(movilBoxCollider.size.x, movilBoxCollider.size.y, movilBoxCollider.size.z);
		boxCollider.center = new Vector3(movilBoxCollider.center.x, movilBoxCollider.center.y, movilBoxCollider.center.z);

		// Looked up on the new mobile, since the old one is not destroyed until the end of the frame.
		Animation anim = currentMovil.GetComponentInChildren<Animation> ();
		Debug.Log (anim);
		if (anim != null)
		{
			anim.Play();
		}

		playSound(clipsRandom);
	}

	public void borrarMovil()
	{
		if (currentMovil != null)
		{
			// The holder's collider goes back to zero size, so nothing is left to touch or drag.
			Destroy(currentMovil.gameObject);
			boxCollider.size = Vector3.zero;
		}
	}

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
		
		// Unlike the toys, the parent is always marked changed, whether or not a drop root exists.
		NGUITools.MarkParentAsChanged(gameObject);
		
		// Our parent table and grid should reposition themselves
		if (mTable != null) mTable.repositionNow = true;
		if (mGrid != null) mGrid.repositionNow = true;
	}
	
	protected override void OnDragDropMove (Vector3 delta)
	{
		base.OnDragDropMove (delta);
		// Clamped only while dragging, right after the base applies the movement.
		checkDragLimit();
	}
	
	protected override void OnDragDropRelease (GameObject surface)
	{
		animatorBebe.SetBool("bebeSonrie", false);
		base.OnDragDropRelease(surface);
	}

	/// <summary>
	/// Defaults keep the local position within x -725..725 and y 950..1265.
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

	void touchMovil()
	{
		Animation anim = myTransform.GetComponentInChildren<Animation> ();

		// Does nothing when no animated mobile is attached.
		if (anim != null)
		{
			animatorBebe.Play("bebe_sonrie");
			anim.Play();
			playSound(clipsRandom);
		}
	}

	void playSound(string path)
	{
		// With "Sounds/m;1,2", one of "Sounds/m1" or "Sounds/m2" is loaded and played at random.
		if ( path.Contains(";"))
		{
			// Anything after a second semicolon is ignored.
			string columnToSplit = path.Split(';')[1];
			path = path.Split(';')[0];
			
			int numClips = columnToSplit.Split(',').Length;

			AudioClip[] clips = new AudioClip[numClips];
			
			for (int i = 0; i < numClips; i++)
			{
				clips[i] = Resources.Load(path + columnToSplit.Split(',')[i]) as AudioClip;
			}

			// Split always yields at least one item, so this holds, but a missing clip leaves the
			// pick null.
			if ( clips.Length > 0 )
			{
				// The integer Range excludes the maximum, so the index stays within the array.
				int clipIndex = Random.Range(0, clips.Length);
				
				AS.clip = clips[clipIndex];
				AS.Play();
			}
		}
		else
		{
			AudioClip audio = Resources.Load(path) as AudioClip;
			
			if (audio != null)
			{
				AS.clip = audio;				
				AS.Play();
			}
		}
	}
}
