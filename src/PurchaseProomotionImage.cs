/*
 * Buys the product shown on the promotion button, whose id ManagerJsonPromotionImage sets after
 * the image loads. purchaseId sends one non-consumable purchase through IAP. Success stores a
 * PlayerPrefs flag of 1 under the id, so the promotion is not offered again. Either outcome hides
 * the button and its fill and shows an info pop-up.
 */
using UnityEngine;

public class PurchaseProomotionImage : MonoBehaviour {

	public string id;
	private UIManager uiManager;
	/// <summary>
	/// Belongs to each instance, unlike the static flag in PopUpPurchase; either result handler
	/// clears it.
	/// </summary>
	private bool buyingInApp = false;
	public GameObject fill;
	public GameObject Image;
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void purchaseId () {

		UIManager.showLodingView ();
		
		if(!buyingInApp){
			
			IAP.purchaseNonconsumableProduct(id,
			                                 (bool didSucceed, string error) => {
				Debug.Log("purchasing product " + id + " result: " + didSucceed);
				
				if(!didSucceed) {
					UIManager.destroyLoading();
					OnTransactionFailed();
					
					Debug.Log("purchase error: " + error);
				}
				else {
					UIManager.destroyLoading();
					PlayerPrefs.SetInt(id, 1);
					OnTransactionCompleted(id);
					
				}
				
			});
		}
		buyingInApp = true;
	}

	private void showPopUpInfo(string textInfo){
		
		if (GameObject.FindWithTag("popUpInfo") == null) {
			UIManager uiManager = GameObject.Find ("UI Root").GetComponent<UIManager> ();
			uiManager.instanciatePopUp ("popUpInfo",textInfo);
		} else {
			Debug.Log("popUp Lanzado!!!");
		}
	}

	private void OnTransactionFailed() {
		
		Debug.Log("*** OnTransactionFailed");
		
		touchCancel();

		showPopUpInfo (LocalizationManager.getInstance ().GetText ("purcharse_failed"));
		
		buyingInApp = false;
	}

	private void OnTransactionCompleted(string productId) {
		
		Debug.Log("*** OnTransactionCompleted");
		
		if(productId != null){
			
			IAPProduct product = UIManager.GetProduct(productId);
			buyingInApp = false;
			UIManager uiManager = GameObject.Find("UI Root").GetComponent<UIManager>();
			if(product != null){
				uiManager.purcharseDone(product.productId);
			}
			
		} else {
			UIManager uiManager = GameObject.Find ("UI Root").GetComponent<UIManager> ();
			uiManager.purcharseDone (id);
		}
		
		touchCancel();
		
		showPopUpInfo (LocalizationManager.getInstance ().GetText ("purcharse_done"));
	}

	/// <summary>
	/// Hides the button and its fill overlay; the object is deactivated, not destroyed, so it can
	/// be shown again.
	/// </summary>
	public void touchCancel(){
		
		gameObject.SetActive(false);
		fill.gameObject.SetActive(false);
		
	}
}
