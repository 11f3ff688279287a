/*
 * Loads a segment-specific payments table, builds Payment objects and a list of unique store
 * product IDs from it, and runs the in-app store flow. SetPayments fetches the table, falling back
 * to a cached copy and then a bundled one. savePaymentsParsed then derives paymentsParsed and
 * bundlesID, which both the billing setup and the product loading read. ShowStore starts timeout,
 * connectivity, product-loading and display coroutines that coordinate only through shared bool
 * flags: internetChecked releases _LoadProducts, productListLoaded releases _ShowStore, and
 * processingStore blocks a new store run until _ShowStore ends.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using Prime31;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class ManagerPayment : SingletonGameObject<ManagerPayment> {

	#region Private Consts

	/// <summary>
	/// Seconds allowed both for the payments download in SetPayments and for the product load
	/// before _ShowStore stops waiting.
	/// </summary>
	private const float STORE_TIMEOUT = 10f;

	#endregion Private Consts

	/// <summary>
	/// Raw table as parsed from JSON: each payment key maps to that payment's field names and
	/// values.
	/// </summary>
	public Dictionary<string, Dictionary<string,string>> payments;
	/// <summary>
	/// Same keys as payments, each mapped to the Payment built from its fields.
	/// </summary>
	public Dictionary<string, Payment> paymentsParsed;
	/// <summary>
	/// Distinct non-empty product IDs gathered from every payment in first-seen order; this is the
	/// product request list.
	/// </summary>
	public List<string> bundlesID;

	public List<IAPProduct> productsList = new List<IAPProduct> ();
	public List<string> childrenWardrobe = new List<string> ();
	public List<string> girlWardobre = new List<string> ();
	public List<string> pregnantWardrobe = new List<string> ();
	public InternetCheckMode storeInternetCheckMode;

	#region Private Variables

	/// <summary>
	/// Set from ShowStore until _ShowStore finishes; a ShowStore call made while it is set is
	/// ignored.
	/// </summary>
	private bool processingStore;
	private bool productListLoaded;
	private bool internetChecked;
	private bool internetConnected;

	/// <summary>
	/// Handles of the current store run's coroutines, kept so StopStoreCoroutines can cancel them
	/// before a new run starts.
	/// </summary>
	private Coroutine _storeTimeoutCor;
	private Coroutine _storeHasInternetIPCor;
	private Coroutine _storeHasInternetURLCor;
	private Coroutine _storeLoadProductsCor;
	private Coroutine _storeShowStoreCor;

	#endregion Private Variables

	/// <summary>
	/// The download runs asynchronously, so the check mode is set right away, before any payments
	/// arrive.
	/// </summary>
	public void initPayments(){
		StartCoroutine ("SetPayments");
		CheckStoreInternetConnectionMode ();
	}

	IEnumerator SetPayments () {
		string segment = AnalyticsManager_old.GetInstance ().segment;
		// The file time query value makes every request URL unique, so an earlier cached response
		// is not reused.
		string url = "http://cdn.example/MNB/payments_Android_"+ segment +".json?NoCache=" + DateTime.Now.ToFileTime();
		WWW www = new WWW(url);
		Debug.Log("URL " + url);
		float elapsedTime = 0.0f;
		// Polls once per frame and adds up deltaTime, so after 10 seconds the loop exits with
		// isDone still false.
		while (!www.isDone)
		{
			elapsedTime += Time.deltaTime;
			
			if (elapsedTime >= STORE_TIMEOUT)
			{
				break;
			}
			
			yield return null;
		}

		string response = string.Empty;

		// A timed-out or failed download uses the last good copy stored for this segment, and only
		// when there is none the resource bundled with the build.
		if (!www.isDone || !string.IsNullOrEmpty(www.error)) {
			AnalyticsManager_old.GetInstance().RemoteSegmentFlag(false);
			Debug.Log(string.Format("Fail Whale!\n{0}",www.error));
			if(PlayerPrefs.HasKey("payments" + segment)){
				response = PlayerPrefs.GetString("payments" + segment);
			}else{
				TextAsset file = (TextAsset) Resources.Load("FilePayments/payments" + segment); 
				response = file.text;
			}

		}else{
			Debug.Log("Correct Remote File!");
			AnalyticsManager_old.GetInstance().RemoteSegmentFlag(true);
			response = www.text;
			// Caching per segment lets the next failed download reuse this response.
			PlayerPrefs.SetString("payments"+segment,response);
		}

		payments = JsonMapper.ToObject<Dictionary<string, Dictionary<string,string>>>(response);
		savePaymentsParsed ();
		// The splash animation plays only after payments are parsed.
		GameObject.Find("Splash").GetComponent<Animator>().Play("AnimateSplash");
	}

	/// <summary>
	/// Rebuilds both collections from payments, so payments must be set first. For example, two
	/// payments with BundleID "a" and one with BundleID2 "b" give bundlesID ["a","b"]: the IndexOf
	/// checks keep each ID once, and for each payment the fields are added in the order bundleId,
	/// bundleId2, bundleIdGroup.
	/// </summary>
	public void savePaymentsParsed(){
		paymentsParsed = new Dictionary<string, Payment>();
		bundlesID = new List<string>();
		foreach (string key in payments.Keys){
			Dictionary<string, string> data;
			payments.TryGetValue(key, out data);
			Payment payment = new Payment(key,data);
			paymentsParsed.Add(key, payment);

			if(!string.IsNullOrEmpty(payment.bundleId) && bundlesID.IndexOf(payment.bundleId) == -1){
				bundlesID.Add(payment.bundleId);
				Debug.Log("***** BUnDLEID: " + payment.bundleId);
			}
			if(!string.IsNullOrEmpty(payment.bundleId2) && bundlesID.IndexOf(payment.bundleId2) == -1){
				bundlesID.Add(payment.bundleId2);
				Debug.Log("***** BUnDLEID2: " + payment.bundleId2);
			}
			if(!string.IsNullOrEmpty(payment.bundleIdGroup) && bundlesID.IndexOf(payment.bundleIdGroup) == -1){
				bundlesID.Add(payment.bundleIdGroup);
				Debug.Log("***** BUnDLEID2: " + payment.bundleIdGroup);
			}
		}
	}

	/// <summary>
	/// Matches only the bundleId field, not bundleId2 or bundleIdGroup. It returns the first match
	/// in dictionary enumeration order, or null when none matches.
	/// </summary>
	public Payment getPaymentForBundleID(string bundleID){
		Payment[] paymentsTemp = new Payment[this.paymentsParsed.Values.Count];
		this.paymentsParsed.Values.CopyTo(paymentsTemp,0);
		foreach(Payment p in paymentsTemp){
			if(p.bundleId == bundleID){
				return p;
			} 
		}

		return null;
	}

	/// <summary>
	/// Scans the whole array even after a match and returns whether any element equals value.
	/// </summary>
	private bool existValue(string[] values, string value){
		bool result = false;
		for(int i = 0; i < values.Length; i++){
			if(values[i] == value){
				result = true;
			}
		}	
		return result;
	}

	public void initPagos(){
		StartCoroutine ("initPagosAndroid");
	}

	/// <summary>
	/// Initializes billing, subscribes to the inventory event, then after 4 seconds requests data
	/// for every ID in bundlesID, so savePaymentsParsed must already have filled bundlesID. The
	/// received list goes to UIManager.productsList, not to this class's productsList.
	/// </summary>
	public IEnumerator initPagosAndroid(){

		string key = "your public key from the Android developer portal here";
		key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		//inicializo la billing de Android
		
		IAP.init(key);
		print ("SE HACE EL INIT EN LOS PAGOS DE ANDROID EN MANAGERPAYMENTS");

		// Removing the handler before adding it keeps a single subscription if this runs more than
		// once.
		GoogleIABManager.queryInventorySucceededEvent -= restoreAndroid;
		GoogleIABManager.queryInventorySucceededEvent += restoreAndroid;
		print ("SE SUBSCRIBE AL EVENTO");

		yield return new WaitForSeconds (4.0F);
		GameObject splash = GameObject.Find("Splash");
		if (splash != null)
			splash.GetComponent<Animator>().Play("AnimateSplash");

		
		// The same ID array is passed as both request arguments.
		IAP.requestProductData (SingletonGameObject<ManagerPayment>.Instance.bundlesID.ToArray (), SingletonGameObject<ManagerPayment>.Instance.bundlesID.ToArray (), productList => {
			Debug.Log ("Product list received");
			Prime31.Utils.logObject (productList);
			UIManager.productsList = productList;
		});

	}


	/// <summary>
	/// Marks each returned purchase as owned by storing 1 under its product ID in PlayerPrefs; the
	/// SKU list is only counted in the log.
	/// </summary>
	public void restoreAndroid(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) {
		Debug.Log("La Lista de Pagos Hecchos es de " + purchases.Count);

		Debug.Log("La Lista de Pagos Hecchos es de " + skus.Count);

		//coleccion de pagos (compra, premium), los voy iterando, me estan diciendo que precio tiene el IAP
		//si he pagado ya cada uno ...
		foreach( GooglePurchase purchase in purchases ) {
			Debug.Log("El pago " + purchase.productId+ " se ha realizado y se ha restablecido");
			//AlmacenarlosEnLapsPagos
			PlayerPrefs.SetInt(purchase.productId,1);
		}
	}

	/// <summary>
	/// The event is static, so unsubscribing stops it from calling into a destroyed instance.
	/// </summary>
	public void OnDestroy(){
		GoogleIABManager.queryInventorySucceededEvent -= restoreAndroid;
	}

	// Gets a IAP Product when a specific ID is passed
	public IAPProduct GetProduct(string ID){
		// Linear search of productsList, which _LoadProducts replaces on every store run; returns
		// the first product with that ID, or null.
		foreach (IAPProduct product in productsList){
			if (product.productId == ID) {
				return product;
			}
		}
		return null;
	}

	#region Public Store Functions

	/// <summary>
	/// Cancels any earlier run's coroutines so they cannot set flags for this one, resets the flags
	/// the new coroutines wait on, then starts them. A null payment, or a run already in progress,
	/// makes the call do nothing.
	/// </summary>
	public void ShowStore(Payment payment)
	{
		if (payment == null || processingStore == true) { return; }

		StopStoreCoroutines();

		processingStore = true;
		productListLoaded = false;
		internetChecked = false;
		internetConnected = false;

		_storeTimeoutCor = StartCoroutine(_StoreTimeout());

		// In NONE mode this sets internetChecked synchronously, so _LoadProducts can go on at its
		// first step.
		CheckInternet();
		_storeLoadProductsCor = StartCoroutine(_LoadProducts());
		_storeShowStoreCor = StartCoroutine(_ShowStore(payment));
	}

	#endregion Public Store Functions

	#region Private Store Functions

	private void StopStoreCoroutines()
	{
		if (_storeTimeoutCor != null) { StopCoroutine(_storeTimeoutCor); }
		if (_storeHasInternetIPCor != null) { StopCoroutine(_storeHasInternetIPCor); }
		if (_storeHasInternetURLCor != null) { StopCoroutine(_storeHasInternetURLCor); }
		if (_storeLoadProductsCor != null) { StopCoroutine(_storeLoadProductsCor); }
		if (_storeShowStoreCor != null) { StopCoroutine(_storeShowStoreCor); }
	}

	/// <summary>
	/// After STORE_TIMEOUT seconds this forces productListLoaded, so _ShowStore stops waiting even
	/// if the product callback never arrives; _ShowStore then uses whatever productsList holds.
	/// </summary>
	private IEnumerator _StoreTimeout()
	{
		yield return new WaitForSeconds(STORE_TIMEOUT);

		if (!productListLoaded)
		{
			productListLoaded = true;
		}

		yield return null;
	}

	private void CheckInternet()
	{
		// A mode other than the three listed starts no check, so internetChecked stays false and
		// only the store timeout releases _ShowStore.
		switch (storeInternetCheckMode)
		{
			case InternetCheckMode.NONE:
				{
					internetChecked = true;
					internetConnected = true;
				}
				break;

			case InternetCheckMode.IP:
				{
					_storeHasInternetIPCor = StartCoroutine(_HasInternet_Ping());
				}
				break;

			case InternetCheckMode.URL:
				{
					_storeHasInternetURLCor = StartCoroutine(_HasInternet_WWW());
				}
				break;

			default:
				break;
		}
	}

	/// <summary>
	/// Polls the ping once per frame for up to 5 seconds, and time grows only while no reply is
	/// seen. A ping that is done but reports a non-positive time does not count as a reply, so the
	/// loop runs to the timeout and reports no connection.
	/// </summary>
	private IEnumerator _HasInternet_Ping()
	{
		Ping google = new Ping("8.8.8.8");
		
		float time = 0f;
		float timeout = 5f;
		
		bool isDone = false;
		
		while (time < timeout && !isDone)
		{
			if (google.isDone && google.time > 0) { isDone = true;  }
			else { time += Time.deltaTime; }
			
			yield return new WaitForEndOfFrame();
		}
		
		if (isDone) { internetConnected = true; }
		else { internetConnected = false; }
		
		internetChecked = true;
		
		yield return null;
	}

	/// <summary>
	/// Counts as connected only if the request completes within 5 seconds with no error. Either way
	/// internetChecked is set, so _LoadProducts can go on.
	/// </summary>
	private IEnumerator _HasInternet_WWW()
	{
		WWW google = new WWW("http://www.google.com");
		
		float time = 0f;
		float timeout = 5f;
		
		bool isDone = false;
		
		while (time < timeout && !isDone)
		{
			if (google.isDone) { isDone = true; }
			else { time += Time.deltaTime; }
			
			yield return new WaitForEndOfFrame();
		}
		
		if (isDone && string.IsNullOrEmpty(google.error)) { internetConnected = true; }
		else { internetConnected = false; }
		
		internetChecked = true;
		
		yield return null;
	}

	/// <summary>
	/// Waits for the connectivity check, clears productsList, then sets productListLoaded on every
	/// path: at once when offline or when there are no IDs, otherwise in the product request
	/// callback. A null result leaves the list empty, which _ShowStore treats like being offline.
	/// </summary>
	private IEnumerator _LoadProducts()
	{
		while (!internetChecked)
		{
			yield return new WaitForEndOfFrame();
		}

		// Reset here so a failed or skipped load shows the info pop-up instead of stale products
		// from an earlier run.
		productsList = new List<IAPProduct>();

		if (internetConnected)
		{
			if (SingletonGameObject<ManagerPayment>.Instance.bundlesID != null)
			{
				string[] paymentsIds = SingletonGameObject<ManagerPayment>.Instance.bundlesID.ToArray();
	
				if (paymentsIds != null && paymentsIds.Length > 0)
				{
					string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
						IAP.init(key);

						IAP.requestProductData(paymentsIds, 
						                       paymentsIds, 
						                       lastProductListLoaded => { 
												if (lastProductListLoaded != null) {
													productsList = lastProductListLoaded;
						                       	}
												productListLoaded = true;
						});
				}
				else
				{
					productListLoaded = true;
				}
			}
			else
			{
				productListLoaded = true;
			}
		}
		else
		{
			productListLoaded = true;
		}
	}

	// Loads all productsList and shows the store.
	private IEnumerator _ShowStore(Payment payment)
	{
		//Yield para darle tiempo a que se mire si hay internet
		//y en caso de haberlo se cargue el productsList, en caso contrario
		//se saltara esto y se mostrara el pop up.
		yield return new WaitForEndOfFrame();

		while (!productListLoaded)
		{
			yield return new WaitForEndOfFrame();
		}

		
		// Any non-empty product list opens the purchase pop-up for this payment, unless one tagged
		// popUpPurchase already exists. An empty list, whether from being offline, a timeout or a
		// null result, shows the localized no-internet message instead.
		if (productsList != null && productsList.Count > 0)
		{
			if( GameObject.FindWithTag("popUpPurchase") == null ){
				GameObject pop = Resources.Load("PopUpPurchase") as GameObject;
				GameObject uiRoot = GameObject.Find("UI Root");
				pop = NGUITools.AddChild(uiRoot, pop);
				pop.GetComponent<PopUpPurchase>().setInAppIDs( payment );
			}
		}
		else
		{
			ShowPopUpInfo(LocalizationManager.getInstance().GetText("internet_disable"));
		}
		
		// Cleared only here, so the next ShowStore call is accepted once this run has shown its
		// pop-up.
		processingStore = false;
		yield return null;
	}

	/// <summary>
	/// Creates the info pop-up through the UIManager on "UI Root" only when none tagged popUpInfo
	/// exists, so repeated calls show a single pop-up.
	/// </summary>
	private void ShowPopUpInfo (string textInfo)
	{
		if (GameObject.FindWithTag ("popUpInfo") == null) {
			UIManager UIPanelManager = GameObject.Find ("UI Root")
													.GetComponent<UIManager> ();
			UIPanelManager.instanciatePopUp ("popUpInfo", textInfo);
		} else {
			Debug.Log ("popUp Lanzado!!!");
		}
	}

	/// <summary>
	/// Always selects URL, replacing any mode set in the inspector; initPayments calls this.
	/// </summary>
	private void CheckStoreInternetConnectionMode()
	{
		storeInternetCheckMode = InternetCheckMode.URL;
	}

	#endregion Private Store Functions
}
