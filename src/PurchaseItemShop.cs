/*
 * Keeps a shop button only while its payment exists and the all-items purchase has not been made.
 * The object's name is the key into paymentsParsed.
 */
using UnityEngine;

public class PurchaseItemShop : MonoBehaviour {

    private string ID;
    private Payment paymentButton;
    private string inAppPurchaseIDAll;
    private GameObject uiRoot;

    public void Update()
    {
        // Checked every frame, so the button disappears as soon as that purchase is recorded.
        if (UIManager.HasBought(inAppPurchaseIDAll))
        {
            Destroy(this.gameObject);
        }
    }

    private void Start()
    {
        uiRoot = GameObject.Find("UI Root");
        inAppPurchaseIDAll = UIManager.inAppIDAll;
    }

    public void showStore()
    {
        SingletonGameObject<ManagerPayment>.Instance.ShowStore(paymentButton);
    }
	// Use this for initialization
	void OnEnable ()
    {
        inAppPurchaseIDAll = UIManager.inAppIDAll;
        ID = this.gameObject.name;
        bool result = false;

        if (SingletonGameObject<ManagerPayment>.Instance.paymentsParsed != null)
        {
             // The found payment is kept for showStore.
             result = SingletonGameObject<ManagerPayment>.Instance.paymentsParsed.TryGetValue(ID, out paymentButton);
        }
        else
        {
            Debug.LogWarning("[PurchaseItemShop] paymentsParsed is null");
        }
        
        // A missing key or a null table leaves result false, so the button is destroyed.
        if (!result  || UIManager.HasBought(inAppPurchaseIDAll))
        {
            Destroy(gameObject);
        }
    }
	
}
