/*
 * Sizes a store button's collider to match its parent and opens the store for the button's
 * payment.
 */
using UnityEngine;

public class PurchaseItem : LockedButton
{	
	GameObject uiRoot = null;
	void Awake()
	{
		// The collider takes the parent sprite's local size, or the parent's own collider size
		// when the parent has no UI2DSprite, with depth 0; the anchor then follows the parent.
		if ( transform.parent.transform.GetComponent<UI2DSprite>() != null)
		{
			Vector2 size = transform.parent.transform.GetComponent<UI2DSprite>().localSize;
			transform.GetComponent<BoxCollider>().size = new Vector3(size.x, size.y, 0);
			transform.GetComponent<UIAnchor>().container = transform.parent.gameObject;
		}
		else
		{
			Vector3 sizeReal = transform.parent.transform.GetComponent<BoxCollider>().size;
			transform.GetComponent<BoxCollider>().size = new Vector3(sizeReal.x, sizeReal.y, 0);
			transform.GetComponent<UIAnchor>().container = transform.parent.gameObject;
		}


		
	}
	
	void Start()
	{
		uiRoot = GameObject.Find("UI Root");
	}
	
	public void showStore()
	{
		ManagerPayment paymentManager = SingletonGameObject<ManagerPayment>.Instance;
		paymentManager.ShowStore(GetPayment());
	}
}
