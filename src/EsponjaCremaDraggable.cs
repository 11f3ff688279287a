/*
 * While dragged, the item moves under UI Root with physics on; on release it returns to its
 * original parent and local position with physics off. When the object is named
 * 3_esponja_estrella, ManagerBebe enables the colliders of every object tagged crema for the
 * length of the drag.
 */
using UnityEngine;

public class EsponjaCremaDraggable : UIDragDropItem
{
    private Vector3 itemOriginalPosition;
    private GameObject uiRoot;
    private Transform itemParent;
    private ManagerBebe managerBebe;
    private Rigidbody rigidBody;
    public BoxCollider boxCollider;

    void Awake()
    {
        uiRoot = GameObject.Find("UI Root");
        itemParent = transform.parent;
        // Captured in Awake, before any drag, so each release can put the item back where it
        // started.
        itemOriginalPosition = transform.localPosition;
        rigidBody = gameObject.GetComponent<Rigidbody>();
        boxCollider = gameObject.GetComponent<BoxCollider>();
        rigidbody.isKinematic = true;

        managerBebe = GameObject.FindWithTag("bebe").transform.FindChild("nino_negro").GetComponent<ManagerBebe>();
    }

    protected override void OnDragDropStart()
    {
        base.OnDragDropStart();
        base.transform.parent = uiRoot.transform;
        rigidBody.isKinematic = false;
        boxCollider.enabled = true;
        if (transform.name == "3_esponja_estrella")
        {
            managerBebe.setBoolActiveCollider("crema", true);
        }
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        base.OnDragDropRelease(surface);
        // The parent is restored before localPosition because the stored position is relative to
        // that original parent.
        base.transform.parent = itemParent;
        base.transform.localPosition = itemOriginalPosition;
        rigidBody.isKinematic = true;

        if (transform.name == "3_esponja_estrella")
        {
            managerBebe.setBoolActiveCollider("crema", false);
        }
    }

    public void forceOnDragRelease(GameObject surface)
    {
        OnDragDropRelease(surface);
    }
}
