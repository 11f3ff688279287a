/*
 * Drag item: while dragged, it moves under UI Root with physics on and enables the boca_nino
 * colliders. Touching a boca_nino collider hides its sprite and plays bebe_biberon on the
 * Animator. biberonFinished runs when the item leaves that collider or when ManagerBebe reports
 * the animation done; it picks the next animation, releases the item if it is still dragged and
 * shows the sprite again. Analytics selection is reported at each drag start.
 */
using UnityEngine;

public class ManagerBiberon : UIDragDropItem
{

    private Vector3 itemOriginalPosition;
    private GameObject uiRoot;
    private Transform itemParent;
    private Rigidbody rigidBody;
    [HideInInspector]
    public BoxCollider boxCollider;
    private ManagerBebe managerBebe;
    private Animator animatorBebe;
    private bool isAnimating;
    public ManagerPanal mpanal;

    private AnalyticsTimerItem analyticsTI;
    private AnalyticsItemSelectable analyticsIS;
    private AnalyticsExcluyentChecker analyticsEC;
    private bool isDragging;

    void Awake()
    {
        uiRoot = GameObject.Find("UI Root");
        Transform bebeTransform = GameObject.FindWithTag("bebe").transform.FindChild("nino_negro");
        managerBebe = bebeTransform.GetComponent<ManagerBebe>();
        animatorBebe = bebeTransform.GetComponent<Animator>();
        itemParent = transform.parent;
        itemOriginalPosition = transform.localPosition;
        rigidBody = gameObject.GetComponent<Rigidbody>();
        boxCollider = gameObject.GetComponent<BoxCollider>();
        rigidbody.isKinematic = true;

        analyticsIS = gameObject.GetComponent<AnalyticsItemSelectable>();
        analyticsEC = gameObject.GetComponent<AnalyticsExcluyentChecker>();
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag == "boca_nino")
        {
            isAnimating = true;
            animatorBebe.Play("bebe_biberon");
            gameObject.GetComponent<UI2DSprite>().enabled = false;
        }
    }

    void OnCollisionExit(Collision collision)
    {
        // biberonFinished clears isAnimating, so leaving the collider after feeding has already
        // ended does not finish a second time.
        if (collision.transform.tag == "boca_nino" && isAnimating)
        {
            biberonFinished("bebe_sonrie");
        }
    }

    public void biberonFinished(string nextAnimation)
    {
        isAnimating = false;
        // The requested clip is replaced by bebe_sonrie when bebeMeado is set or the panal is
        // Removed; meado sent by ManagerBebe becomes bebe_sonrie in those cases.
        if (animatorBebe.GetBool("bebeMeado") || mpanal.actualStatus == ManagerPanal.statusPanalBebe.Removed) { nextAnimation = "bebe_sonrie"; }
        animatorBebe.Play(nextAnimation);
        // The release handler reparents the item and resets its position, so it runs only when a
        // drag is in progress.
        if (isDragging)
        {
            OnDragDropRelease(gameObject);
        }
        gameObject.GetComponent<UI2DSprite>().enabled = true;
    }

    protected override void OnDragDropStart()
    {
        base.OnDragDropStart();
        isDragging = true;
        base.transform.parent = uiRoot.transform;
        rigidBody.isKinematic = false;
        boxCollider.enabled = true;
        managerBebe.setBoolActiveCollider("boca_nino", true);

        // The exclusive checker reports the selection only when no AnalyticsItemSelectable is
        // present; otherwise the latter reports it.
        if (analyticsEC != null && analyticsIS == null)
        {
			analyticsEC.selectItem();
        }

        if (analyticsIS != null)
        {
            analyticsIS.selectItem();
        }
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        base.OnDragDropRelease(surface);
        isDragging = false;
        base.transform.parent = itemParent;
        base.transform.localPosition = itemOriginalPosition;
        rigidBody.isKinematic = true;
        // The boca_nino colliders are active only while a drag is in progress.
        managerBebe.setBoolActiveCollider("boca_nino", false);
    }

    public void forceOnDragRelease(GameObject surface){
		OnDragDropRelease(surface);
	}

}
