using UnityEngine;
using com.CYNORIX.GameManagerFramework.Base;

public class UIRootScene1 : UIManager {

	private GameObject momPushed;
    private GameObject uiRoot;
	public GameObject purcharseRubia;
	public GameObject purcharseNegra;
    private bool pushedBtn;
    public GameObject padreBanner;
    public ConfigSpecialPromoPopUp specialPromo;
    
    void Awake() {}


    // Use this for initialization
    void Start () {
        startedScene();
        uiRoot = GameObject.Find("UI Root");
        pushedBtn = false;
    }
    
    // Update is called once per frame
	void Update () {
		if (Application.loadedLevel == 1 && Input.GetKeyDown (KeyCode.Escape)) {
	        Debug.Log("Se ha pulsado la flecha");
			UIManager.showLodingView();
			Application.Quit();
	    }
       
        if (!SingletonGameObjectCYNORIX<HomeCollectionManager>.Instance.IsSpecialPopUpLoaded() && SingletonGameObjectCYNORIX<HomeCollectionManager>.Instance.GetSpecialPromoPopUp() != null)
        {
            specialPromo.LoadPopUp();
        }
	}

    void OnDestroy() {
		#if UNITY_ANDROID
		GoogleIABManager.queryInventorySucceededEvent -= restoreAndroid;
        #endif
	}

	private void ocultar() {
		padreBanner.SetActive (false);
	}

    private void SelectMom(GameObject mom) {
        if (!pushedBtn) {
            pushedBtn = true;
            momPushed = mom;
            Transform t = mom.transform.FindChild ("nombre");
            if(t.localScale != Vector3.one) {
                t.animation.Play();
                Invoke ("checkStatus", 0.5f);
            } else {
    	        checkStatus();
    		}
        }
    }

    private void checkStatus() {
        pushedBtn = false;
        if(momPushed.transform.FindChild("nombre/purcharse") != null) {
            GameObject purchaseObj = momPushed.transform.FindChild("nombre/purcharse").gameObject;
			Payment payment = null;

			if (purchaseObj != null) {
				LockedButton lockedButton = purchaseObj.GetComponent<LockedButton>();

				if (lockedButton != null) {
					payment = purchaseObj.GetComponent<LockedButton>().GetPayment();
				}
			}

            if(payment != null) {
                // abre tienda
				SingletonGameObject<ManagerPayment>.Instance.ShowStore(payment);
            }
        } else {
            if(UIManager.selectedMom != momPushed.name) {
                Singleton.GetInstance().NoMoreBalloon = false;
            }
            UIManager.selectedMom = momPushed.name;
            showPopMenu();
        }
    }

	#region Restaurar Android

	public void restoreAndroid(System.Collections.Generic.List<GooglePurchase> purchases, System.Collections.Generic.List<GoogleSkuInfo> skus) {
		Debug.Log("La Lista de Pagos Hecchos es de " +purchases.Count);
		Debug.Log("La Lista de Pagos Hecchos es de " +skus.Count);
        
		foreach(GooglePurchase pago in purchases) {
			Debug.Log("El pago "+pago.productId + " se ha realizado y se ha restablecido");
			PlayerPrefs.SetInt(pago.productId, 1);
		}
	}

	#endregion
	
}
