/*
 * Drives the store pop-up: it slides in, shows up to two single products plus an all-products
 * bundle, and runs purchases and restores through IAP. Awake caches labels, start positions and,
 * when the main menu pop is active, the menu panel that moves alongside it. The caller passes a
 * Payment to setInAppIDs, which loads each product's image or removes its button; initProducts
 * then fills titles and enables colliders through OnInitializationCompleted. Purchase callbacks
 * feed OnTransactionCompleted or OnTransactionFailed, which record analytics, notify UIManager,
 * show an info pop-up and slide everything out before the object destroys itself.
 */
using UnityEngine;

public class PopUpPurchase : MonoBehaviour {
	private UILabel priceLabelIndividual2;
	private UILabel priceLabelIndividual;
	private UILabel priceLabelAll;
	private UILabel descLabelIndividual;
	private UILabel descLabelIndividual2;
	private GameObject MenuPopPrincipal;
	public GameObject btnPurchaseIndividual2;
	public GameObject btnPurchaseIndividual;
	public GameObject btnPurchaseAll;
	private GameObject popUp;
	private float positionInitial;
	private float positionInitial2;
	private float positionFinish;
	private float positionFinish2;
	private string inAppPurchaseIDAll;
	private string inAppPurchaseID;
	private string inAppPurchaseID2;
	/// <summary>
	/// Static, so one flag blocks new purchases across every pop-up instance; it is set after any
	/// buy or restore request and cleared only by the completion and failure handlers.
	/// </summary>
	private static bool buyingInApp = false;
	public GameObject spinIndividual2;
	public GameObject spinIndividual;
	public GameObject spinPurchaseAll;
	public GameObject spinRestore;
	private GameObject popUpPrin;
	private UIManager uiManager;
	private Payment payment;

	void Awake(){

		uiManager = GameObject.Find ("UI Root").GetComponent<UIManager>();
		inAppPurchaseIDAll = UIManager.inAppIDAll;
		MenuPopPrincipal = GameObject.Find("MenuPop(Clone)");
		// Target local y for the pop-up when slid in; the starting y read below is where
		// touchCancel returns it.
		positionFinish = 65f; 

		//cargamos el pop las coordenadas locales
		popUp =  this.gameObject.transform.FindChild("popUp").gameObject;
		positionInitial = popUp.transform.localPosition.y;

		// The menu panel is looked up only when menuPopActivo is true, and every later move of
		// popUpPrin checks the same flag, so popUpPrin stays null otherwise.
		if(uiManager.menuPopActivo){
			positionFinish2 =  -2753.93f; 
			
			popUpPrin = GameObject.Find("pop");
			positionInitial2 = popUpPrin.transform.localPosition.y;
		}

		popUp.transform.FindChild("StoreText").GetComponent<UILabel>().text = 
			LocalizationManager.getInstance().GetText("store");

		priceLabelIndividual = btnPurchaseIndividual.transform.FindChild ("priceIndividual").GetComponent<UILabel>();
		priceLabelIndividual2 = btnPurchaseIndividual2.transform.FindChild ("priceIndividual").GetComponent<UILabel>();
		descLabelIndividual = btnPurchaseIndividual.transform.FindChild ("descriptionTextIndividual").GetComponent<UILabel> ();
		descLabelIndividual2 =btnPurchaseIndividual2.transform.FindChild ("descriptionTextIndividual").GetComponent<UILabel> ();

		priceLabelAll = btnPurchaseAll.transform.FindChild ("priceAll").GetComponent<UILabel>();

	}

	// Use this for initialization
	void Start () {

		entrar ();

	}

	void OnDestroy(){

	}

	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Must run after Awake, since it uses the cached buttons. An empty ID or an already bought
	/// product removes that product's button; otherwise its image download starts, and
	/// changeTexture or changeTexture2 swaps the image in when it arrives.
	/// </summary>
	public void setInAppIDs(Payment selectedPayment){
		payment = selectedPayment;
		inAppPurchaseID = payment.bundleId;
		inAppPurchaseID2 = payment.bundleId2;
		Debug.Log("EL PAGO 1 SOLICITADO ES "+payment.bundleId);
		Debug.Log("EL PAGO 2 SOLICITADO ES "+payment.bundleId2);

		if (inAppPurchaseID != string.Empty && !UIManager.HasBought(inAppPurchaseID)) {
			RemoteTextureManager.Instance.GetTexture(payment.imagePath, new RemoteTextureManager.loadedTexture(changeTexture));
		} else {
			DestroyObject(btnPurchaseIndividual);
		}

		// The second button is also hidden when the bundle group containing that product is
		// already owned; a null groupPayment skips only that group test.
		Payment groupPayment = SingletonGameObject<ManagerPayment>.Instance.getPaymentForBundleID(inAppPurchaseID2);
		if (inAppPurchaseID2 != string.Empty && !UIManager.HasBought(inAppPurchaseID2) &&
		    (groupPayment == null || !UIManager.HasBought(groupPayment.bundleIdGroup))) {
			RemoteTextureManager.Instance.GetTexture(payment.imagePath2, new RemoteTextureManager.loadedTexture(changeTexture2));
		} else {
			DestroyObject(btnPurchaseIndividual2);
		}

		initProducts();
	}

	private void initProducts(){
		// An empty string passes this null test, so a Payment with a blank ID still reaches
		// OnInitializationCompleted, which skips that product through its own empty-string checks.
		if(inAppPurchaseID != null && inAppPurchaseID2 != null){
			// Repeats the slide-in that Start began, with the same targets.
			entrar ();
			UIManager.productsList = SingletonGameObject<ManagerPayment>.Instance.productsList;
			OnInitializationCompleted();
		} else {
			showPopUpInfo (LocalizationManager.getInstance ().GetText ("purcharse_failed"));
		}
	}

	/// <summary>
	/// Slides the pop-up, and the menu panel when active, to their shown positions over 0.9 seconds
	/// with an overshooting ease.
	/// </summary>
	private void entrar (){
		Debug.Log ("EL POP PRINCIPIAL ES : "+popUpPrin);
		iTween.MoveTo ( popUp, iTween.Hash("y", positionFinish, "time", 0.9f,"islocal", true,"easetype", "easeOutBack"));
		if(uiManager.menuPopActivo){
			iTween.MoveTo ( popUpPrin, iTween.Hash("y", positionFinish2, "time", 0.9f,"islocal", true,"easetype", "easeOutBack"));
		}
	}

	private void buyIndividualProduct(){

		UIManager.showLodingView ();
		Debug.Log("buyIndividualProduct!!!");
		// A request goes to IAP only when no other buy or restore is pending.
		if(!buyingInApp){
			IAP.purchaseNonconsumableProduct(inAppPurchaseID,
		                                 (bool didSucceed, string error) => {
		    Debug.Log("purchasing product " + inAppPurchaseID + " result: " + didSucceed);

			if(!didSucceed) {
				UIManager.destroyLoading();
				OnTransactionFailed(inAppPurchaseID);

				Debug.Log("purchase error: " + error);
			}
			else {
				UIManager.destroyLoading();
				Debug.Log("PRUEBAAAA");
				// Marks the product bought in PlayerPrefs under its own ID, the flag that
				// ManagerJsonPromotionImage reads.
				PlayerPrefs.SetInt(inAppPurchaseID, 1);
				OnTransactionCompleted(inAppPurchaseID);
				
			}

		});
		}
		buyingInApp = true;
	}
	

	private void buyIndividualProduct2(){
		UIManager.showLodingView ();
		Debug.Log ("CREA EL LOADING");
		
		Debug.Log("buyIndividualProduct2!!!");
		if(!buyingInApp){
		
		IAP.purchaseNonconsumableProduct(inAppPurchaseID2,
		                                 (bool didSucceed, string error) => {
		    Debug.Log("purchasing product " + inAppPurchaseID2 + " result: " + didSucceed);
		    
			if(!didSucceed) {
				UIManager.destroyLoading();
				Debug.Log ("DESTUYE EL LOADING");
				OnTransactionFailed(inAppPurchaseID2);
				
				Debug.Log("purchase error: " + error);
			}
			else {
				UIManager.destroyLoading();
				OnTransactionCompleted(inAppPurchaseID2);
				PlayerPrefs.SetInt(inAppPurchaseID2, 1);
				
			}

		});
		}
		buyingInApp = true;
	}

	private void buyPurchaseAllProduct(){
		Debug.Log("Entra en el PurchaseAll");
		UIManager.showLodingView ();
		if(!buyingInApp){
		IAP.purchaseNonconsumableProduct(inAppPurchaseIDAll,(bool didSucceed, string error) => {
		    Debug.Log("purchasing product " + inAppPurchaseIDAll + " result: " + didSucceed);
		        
				if(!didSucceed) {
					UIManager.destroyLoading();
					OnTransactionFailed(inAppPurchaseIDAll);
				}
				else {
					UIManager.destroyLoading();
					PlayerPrefs.SetInt(inAppPurchaseIDAll, 1);
					OnTransactionCompleted(inAppPurchaseIDAll);
					
				}
		});
		}
		buyingInApp = true;
	}

	private void restorePurchases(){
		UIManager.showLodingView ();
		Debug.Log("Restore Purcharse");
		if(!buyingInApp){
		// The callback runs once for each restored product ID; each call closes the pop-up through
		// OnRestorationCompleted and writes that product's prefs through UIManager.
		IAP.restoreCompletedTransactions((string productId) => {
		    Debug.Log("restored purchased product: " + productId);
			UIManager.destroyLoading();
			OnRestorationCompleted(productId);
			UIManager.RestorePurchasePrefs(productId);
			
		});
		}
		buyingInApp = true;
	}

	//Changes the displayed sprite for first banner button
	private void changeSpriteIndividualBanner(){
		UI2DSprite imagen = btnPurchaseIndividual.transform.FindChild("imagen_circular").GetComponent<UI2DSprite>();
		
		Sprite spriteImage = Resources.Load<Sprite>("Sprites/tienda/imagenes_circulo/"+inAppPurchaseID);
		imagen.sprite2D = spriteImage;
		imagen.MakePixelPerfect();
	}

	void changeTexture(Texture2D texture, bool isError){
		// The spinner is removed whether or not the download failed, so after a failure the slot
		// stops showing progress and has no texture.
		DestroyObject(btnPurchaseIndividual.transform.FindChild("imagen_circular/spin").gameObject);
		if(!isError){
			UITexture imagen = btnPurchaseIndividual.transform.FindChild("imagen_circular").GetComponent<UITexture>();
			imagen.mainTexture = texture;
			imagen.MakePixelPerfect();
			Debug.Log("**PPPP**** EN POPUP1 " + texture.name);
		}
		
	}
	
	void changeTexture2(Texture2D texture, bool isError){
		DestroyObject(btnPurchaseIndividual2.transform.FindChild("imagen_circular/spin").gameObject);
		if(!isError){
			UITexture imagen = btnPurchaseIndividual2.transform.FindChild("imagen_circular").GetComponent<UITexture>();
			imagen.mainTexture = texture;
			imagen.MakePixelPerfect();
			Debug.Log("**PPPP2**** " + texture.name);
		}
		
	}

	//Cancel PopUp Window 
	protected virtual void touchCancel(){
		// Stop ends every coroutine on the shared texture manager, including downloads that other
		// objects started.
		RemoteTextureManager.Instance.Stop();

		// iTween calls the method named in oncomplete on oncompletetarget, so the string must
		// match destroyObject below; after the 0.7-second slide-out the whole pop-up is destroyed.
		iTween.MoveTo ( popUp, iTween.Hash("y", positionInitial, "time", 0.7f,"islocal", true,"easetype", "easeInBack",
		                                   "oncomplete", "destroyObject", "oncompletetarget", this.gameObject));
		if(uiManager.menuPopActivo){
			iTween.MoveTo ( popUpPrin, iTween.Hash("y", positionInitial2, "time", 0.7f,"islocal", true,"easetype", "easeInBack",
		                                       "oncomplete", "destroyObject", "oncompletetarget", this.gameObject));
		}

		
	}

	protected virtual void destroyObject(){
		Debug.Log ("EL OBJETO DESTRUIDO ES :"+gameObject.name);
		Destroy (this.gameObject);
	}

	private void showPopUpInfo(string textInfo){
		
		// Only one info pop-up exists at a time; a second message is dropped while one tagged
		// popUpInfo is still open.
		if (GameObject.FindWithTag("popUpInfo") == null) {
			UIManager uiManager = GameObject.Find ("UI Root").GetComponent<UIManager> ();
			uiManager.instanciatePopUp ("popUpInfo",textInfo);
		} else {
			Debug.Log("popUp Lanzado!!!");
		}
	}

	private void OnInitializationCompleted() {

		Debug.Log ("SE INICIAN LOS PAGOS CORRECTAMENTE");

		// Each shown product button has its spinner removed and its BoxCollider enabled here,
		// after its title is filled.
		DestroyObject(spinRestore);
		popUp.transform.FindChild("restoreText").GetComponent<UILabel>().text = LocalizationManager.getInstance().GetText("restore_purchase");

		IAPProduct product = null;

		if (inAppPurchaseID != string.Empty && !UIManager.HasBought(inAppPurchaseID)) {

			DestroyObject(spinIndividual);

			product = UIManager.GetProduct(inAppPurchaseID);
			// setMultiline falls back to a localized text keyed by the product ID when the store
			// title is null.
			descLabelIndividual.text = setMultiline(product.title, product.productId);
			btnPurchaseIndividual.GetComponent<BoxCollider>().enabled = true;

		} 

		if (inAppPurchaseID2 != string.Empty && !UIManager.HasBought(inAppPurchaseID2)) {

			DestroyObject(spinIndividual2);

			product = UIManager.GetProduct (inAppPurchaseID2);
			descLabelIndividual2.text = setMultiline(product.title, product.productId);
			btnPurchaseIndividual2.GetComponent<BoxCollider>().enabled = true;

		}

		Debug.Log("ENTRA EN EL inAPPPurchaeALL SPIN");
		DestroyObject(spinPurchaseAll);

		product = UIManager.GetProduct (inAppPurchaseID);
		btnPurchaseAll.GetComponent<BoxCollider>().enabled = true;

		// The bundle banner is chosen by the loaded language name, so a language loaded as Spanish
		// loads banner_all_Spanish; the English sprite is used when that resource is missing.
		Sprite imageBoton = Resources.Load<Sprite>("Sprites/tienda/banner_all_"+LocalizationManager.getInstance().getLanguageLoaded());
			UI2DSprite bannerTest = btnPurchaseAll.transform.FindChild("imagenTextAll").GetComponent<UI2DSprite>();
		if(imageBoton == null){
			imageBoton = Resources.Load<Sprite>("Sprites/tienda/banner_all_English");

		}
		bannerTest.sprite2D = imageBoton;
		bannerTest.MakePixelPerfect();
		

		AnalyticsManager.GetInstance().TrackNavigation(AnalyticsNavigationType.STORE,null);
	}

	private void OnInitializationFailed(string args) {

		AnalyticsManager.GetInstance().TrackPurchaseCancel(args);
		Debug.Log ("*** OnInitializationFailed ");

		showPopUpInfo (LocalizationManager.getInstance ().GetText ("conection_store_failed"));
	}

	private void OnTransactionCompleted(string productId) {

		AnalyticsManager.GetInstance().TrackPurchaseOk(productId);

			Debug.Log("*** OnTransactionCompleted");

		if(productId != null){
			// Buying the all-products bundle also stops ad serving.
			if(productId == inAppPurchaseIDAll) {
				GAdsLibBinding.StopServingAds();
			}
			IAPProduct product = UIManager.GetProduct(productId);
			// buyingInApp is cleared only on this non-null branch.
			buyingInApp = false;
			UIManager uiManager = GameObject.Find("UI Root").GetComponent<UIManager>();
			if(product != null){
				uiManager.purcharseDone(product.productId);
			}

		} else {
			UIManager uiManager = GameObject.Find ("UI Root").GetComponent<UIManager> ();
			uiManager.purcharseDone (inAppPurchaseID);
		}
		
		// Starts the slide-out; the pop-up is destroyed when the tween finishes, after the info
		// pop-up below has been created.
		touchCancel();

		showPopUpInfo (LocalizationManager.getInstance ().GetText ("purcharse_done"));
	}

	private void OnTransactionFailed(string productId) {

		AnalyticsManager.GetInstance().TrackPurchaseCancel(productId);

		Debug.Log("*** OnTransactionFailed");

			showPopUpInfo (LocalizationManager.getInstance ().GetText ("purcharse_failed"));

			// Clearing the flag lets the user try again; on failure the pop-up stays open.
			buyingInApp = false;
	}
	
	private void OnRestorationCompleted(string productId) {
		Debug.Log("*** OnRestorationCompleted");
		if(productId != null){
			if(productId == inAppPurchaseIDAll) {
				GAdsLibBinding.StopServingAds();
			}
			IAPProduct product = UIManager.GetProduct(productId);
			buyingInApp = false;
			UIManager uiManager = GameObject.Find("UI Root").GetComponent<UIManager>();
			if(product != null){
				uiManager.purcharseDone(product.productId);
			}
			
		} else {
			UIManager uiManager = GameObject.Find ("UI Root").GetComponent<UIManager> ();
			uiManager.purcharseDone (inAppPurchaseID);
		}
		touchCancel();

		showPopUpInfo (LocalizationManager.getInstance ().GetText ("purcharse_done"));
	}

	private void OnRestorationFailed(object sender, System.EventArgs args) {

		Debug.Log("*** OnRestorationFailed");
			showPopUpInfo (LocalizationManager.getInstance ().GetText ("purcharse_failed"));
			buyingInApp = false;
	}

	//Setting multiline.
	private string setMultiline(string text, string productIdentifier){
		string s = text;
		if(s == null){
			Debug.Log ("setMultiline..con Text NULL.!!!");
			s= LocalizationManager.getInstance().GetText(productIdentifier);
		}
		string[] UNLOCK = {"Unlock all", "Unlock access", "Unlock","Desbloquea acceso", "Desbloquea"};
		foreach(string unlock in UNLOCK){
			if(s != null && s.Contains(unlock)) {
				s = s.Replace(unlock+" ", unlock+"\n");
				break;
			}
		}
		return s;
	}

	
}
