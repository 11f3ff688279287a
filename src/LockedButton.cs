/*
 * On enable, destroys its game object unless a payment exists under the key "Grandparent_Parent"
 * (its two ancestors' names) and neither it, its group nor the all-content purchase is bought.
 */
using UnityEngine;

public class LockedButton : MonoBehaviour {

	private string ID;
	private Payment paymentButton;
	private string inAppPurchaseIDAll;

	private void OnEnable()
	{
		inAppPurchaseIDAll = UIManager.inAppIDAll;
		ID = transform.parent.parent.gameObject.name;//Grand Father;
		ID += "_" + transform.parent.gameObject.name;//father

		bool canFind = SingletonGameObject<ManagerPayment>.Instance.paymentsParsed.TryGetValue(ID, out paymentButton);
		if(!canFind || UIManager.HasBought(paymentButton.bundleId) || UIManager.HasBought(inAppPurchaseIDAll) || UIManager.HasBought(paymentButton.bundleIdGroup))
		{
			Destroy(gameObject);
		}
	}	

	public Payment GetPayment()
	{
		return paymentButton;
	}
}//Class
