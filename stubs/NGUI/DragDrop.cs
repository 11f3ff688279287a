// Stand-in for the NGUI UI library: touch input (UICamera), drag and drop (UIDragDropItem, UIDragDropRoot) and
// UIButtonMessage. The host plays UICamera's part: it sets the statics and sends the messages (OnDragStart,
// OnDrag(Vector2 delta), OnDragEnd...).
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 delta;
	}

	public static int currentTouchID = -1;
	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public static RaycastHit lastHit;
	// The object under the touch; a drag ends on it.
	public static GameObject hoveredObject;
}

// The object dragged items are moved under while they are dragged.
public class UIDragDropRoot : MonoBehaviour
{
	public static Transform root;
}

// An item dragged by the touch: OnDragStart starts it, OnDrag moves it, OnDragEnd releases it on UICamera.hoveredObject.
public class UIDragDropItem : MonoBehaviour
{
	protected Transform mTrans;
	protected Transform mParent;
	protected UIRoot mRoot;
	protected UIGrid mGrid;
	protected UITable mTable;
	// The touch dragging the item; int.MinValue when none.
	protected int mTouchID = int.MinValue;
	protected UIDragScrollView mDragScrollView;
	protected Collider mCollider;
	protected AudioSource audioSource;

	protected virtual void Start()
	{
		mTrans = transform;
		mCollider = GetComponent<Collider>();
		mDragScrollView = GetComponent<UIDragScrollView>();
		audioSource = GetComponent<AudioSource>();
	}

	void OnDragStart()
	{
		if (!enabled || mTouchID != int.MinValue) return;
		if (mTrans == null) mTrans = transform;
		OnDragDropStart();
	}

	void OnDrag(Vector2 delta)
	{
		if (enabled && mTouchID != int.MinValue && mTouchID == UICamera.currentTouchID) OnDragDropMove(delta);
	}

	void OnDragEnd()
	{
		if (enabled && mTouchID != int.MinValue && mTouchID == UICamera.currentTouchID) OnDragDropRelease(UICamera.hoveredObject);
	}

	// Takes the item out of its parent, under the drag root when there is one.
	protected virtual void OnDragDropStart()
	{
		if (mDragScrollView != null) mDragScrollView.enabled = false;
		if (mCollider != null) mCollider.enabled = false;
		mTouchID = UICamera.currentTouchID;
		mParent = mTrans.parent;
		mRoot = NGUITools.FindInParents<UIRoot>(mParent);
		mGrid = NGUITools.FindInParents<UIGrid>(mParent);
		mTable = NGUITools.FindInParents<UITable>(mParent);
		if (UIDragDropRoot.root != null) mTrans.parent = UIDragDropRoot.root;
		NGUITools.MarkParentAsChanged(gameObject);
		if (mTable != null) mTable.repositionNow = true;
		if (mGrid != null) mGrid.repositionNow = true;
	}

	protected virtual void OnDragDropMove(Vector3 delta)
	{
		mTrans.localPosition += delta;
	}

	// Ends the drag: the item goes back under its parent, where it was dropped, and its grid or table lays it out.
	protected virtual void OnDragDropRelease(GameObject surface)
	{
		mTouchID = int.MinValue;
		if (mCollider != null) mCollider.enabled = true;
		if (mDragScrollView != null) mDragScrollView.enabled = true;
		if (mTrans == null) mTrans = transform;
		if (mParent != null) mTrans.parent = mParent;
		NGUITools.MarkParentAsChanged(gameObject);
		if (mTable != null) mTable.repositionNow = true;
		if (mGrid != null) mGrid.repositionNow = true;
	}
}

// Send() sends functionName to target (its own object when none) with the button's GameObject.
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	public void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		GameObject receiver = target != null ? target : gameObject;
		receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
