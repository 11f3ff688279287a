using System.Collections.Generic;
using UnityEngine;

public class AnalyticsManager_old : MonoBehaviour {

	public enum MenuOptions {
		MommyMedicalCare = 1,
		ActivitiesMommy = 2,
		DecorationBabyRoom = 3,
		BabyCare = 4,
		BabyBath = 5,
		DressUp = 6,
		BabyShower = 7
	}

	public enum GameSceneOptions {
		Home = 0,
		MommyMedicalCare = 1,
		ActivitiesMommy = 2,
		DecorationBabyRoom = 3,
		BabyCare = 4,
		DressUp = 5,
		BabyShower = 6
	}

	public enum CrossPromotion {
		MNB1 = 1,
		MNB2 = 2
	}

	public const string PREF_NAME_App_Opened = "Opened";
	public const string PREF_NAME_Paid_User = "Paid_User";
	public const string PREF_NAME_UnlockedAllApp = "Unlocked_All_App";
	public const string PREF_NAME_PurchaseCount = "Puchase_Count";

	public const string FLURRY_APP_ID = "YOUR_FLURRY_APP_ID";

	//FLURRY EVENTS
	public const string FLURRY_EVENT_NAME_Start_Session = "Start_Session";
	public const string FLURRY_EVENT_NAME_Home = "Home";
	public const string FLURRY_EVENT_NAME_Menu = "Menu";
	public const string FLURRY_EVENT_NAME_GAME_MommyMedicalCare = "Screen_Mommy_Medical_Care";
	public const string FLURRY_EVENT_NAME_GAME_ActivitiesMommy = "Screen_Activities_Mommy";
	public const string FLURRY_EVENT_NAME_GAME_DecorationBabyRoom = "Decoration_Baby_Room";
	public const string FLURRY_EVENT_NAME_GAME_BabyCare = "Screen_Baby_Care";
	public const string FLURRY_EVENT_NAME_GAME_DressUp = "Screen_Dress_Up";
	public const string FLURRY_EVENT_NAME_GAME_BabyShower = "Screen_Baby_Shower";
	public const string FLURRY_EVENT_NAME_Purchase_Inapp = "Purchase_Inapp";
	public const string FLURRY_EVENT_NAME_Take_A_Picture = "Take_A_Picture";
	public const string FLURRY_EVENT_NAME_Rating = "Rating";

	public const string FLURRY_EVENT_NAME_Back_Button = "Back_Button";
	public const string FLURRY_EVENT_NAME_Next_Button = "Next_Button";
	public const string FLURRY_EVENT_NAME_Cross_Promotion_Button = "Cross_Promotion_Button";

	//FLURRY PARAMETERS
	public const string FLURRY_EVENT_PARAM_First_Session = "First_Session";
	public const string FLURRY_EVENT_PARAM_Paid_User = "Paid_User";
	public const string FLURRY_EVENT_PARAM_Mommy_Selected = "Mommy_Selected";
	public const string FLURRY_EVENT_PARAM_Unlocked_All_App = "Unlocked_All_App";
	
	public const string FLURRY_EVENT_PARAM_START_CrossPromotionMNB1 = "Cross_Promotion_From_MNB1";
	public const string FLURRY_EVENT_PARAM_START_CrossPromotionMNB2 = "Cross_Promotion_From_MNB2";

	public const string FLURRY_EVENT_PARAM_AccessScene = "Access_Scene";

	public const string FLURRY_EVENT_PARAM_MENU_Selected_Option = "Selected_Option";

	public const string FLURRY_EVENT_PARAM_GAME_Page_1 = "Play_Page_1";
	public const string FLURRY_EVENT_PARAM_GAME_Page_2 = "Play_Page_2";
	public const string FLURRY_EVENT_PARAM_GAME_PlaysInScene = "Plays_In_Scene";
	public const string FLURRY_EVENT_PARAM_GAME_MotherDressUp = "Mother_Dress_Up";
	public const string FLURRY_EVENT_PARAM_GAME_BabyDressUp = "Baby_Dress_Up";

	public const string FLURRY_EVENT_PARAM_SHOP_InAppPaidId = "In_App_Paid_Id";
	public const string FLURRY_EVENT_PARAM_SHOP_PurchaseNumber = "Purchase_Count";

	public const string FLURRY_EVENT_PARAM_MENU_MommyMedicalCare = "MommyMedicalCare";
	public const string FLURRY_EVENT_PARAM_MENU_ActivitiesMommy = "ActivitiesMommy";
	public const string FLURRY_EVENT_PARAM_MENU_MaternityDressUp = "MaternityDressUp";
	public const string FLURRY_EVENT_PARAM_MENU_BabyEating = "BabyEating";
	public const string FLURRY_EVENT_PARAM_MENU_BabyCare = "BabyCare";
	public const string FLURRY_EVENT_PARAM_MENU_BabyBath = "BabyBath";
	public const string FLURRY_EVENT_PARAM_MENU_DressUp = "DressUp";
	public const string FLURRY_EVENT_PARAM_MENU_BabyShower = "BabyShower";

	

	protected static AnalyticsManager_old instance;

	private bool timeSession1Sent=false;
	private bool timeSession2Sent=false;
	private bool timeSession3Sent=false;
	
	private static bool openAppSent=false;

	private float timeSession;

	private static GameObject go;
	private static bool isEnableRemoteSegment;

	public static AnalyticsManager_old GetInstance() {
		if (go == null && instance == null) {
			go = new GameObject();
			instance = go.AddComponent<AnalyticsManager_old>();
			DontDestroyOnLoad (go);
			isEnableRemoteSegment = true;
		}
		return instance;
	} 

	public string segment;
	public bool isRestoringPurchases = false;

	private GameSceneOptions currentGameScene;

	private bool firstSession=false;
	private bool paidUser=false;

	private bool unlockedAllApp=false;
	public string mommySelected=string.Empty;
	
	public bool isPlayingPage1=false;
	public bool isPlayingPage2=false;
	public bool isMotherDressUp=false;
	public bool isBabyDressUp=false;
	
	
	void Awake(){
		timeSession = 0;

		string paidUserValue = PlayerPrefs.GetString(PREF_NAME_Paid_User);
		if (!string.IsNullOrEmpty (paidUserValue)) {
			paidUser = true;
		}

		string unlockedAllAppValue = PlayerPrefs.GetString(PREF_NAME_UnlockedAllApp);
		if (!string.IsNullOrEmpty (unlockedAllAppValue)) {
			unlockedAllApp = true;
		}
	}

	void Update () {
		timeSession += Time.deltaTime;
	}

	public void eventShowPopUpPurchase(){
		flurryLogSimpleEvent("Pop_Up_Purchase_Showed");
	}


	public void eventPurchaseInApp(string inAppID){
		if (!paidUser) {
			paidUser=true;
			PlayerPrefs.SetString(PREF_NAME_Paid_User,"true");
		}
		if (!isRestoringPurchases) {
			flurryLogSimpleEvent("Purchase_"+inAppID);
			purchasesCounterEvent();
			Invoke("eventInAppAfter",2);
		} else {
			flurryLogSimpleEvent("Restore_purchase_"+inAppID);
		}
	}

	private void eventInAppAfter(){
		flurryLogSimpleEvent("Purchase_in_app");
		flurryLogSimpleEvent("Purchase_in_app_2");
	}

	public void eventPurchaseAllFromItem(string itemInAppID){
		flurryLogSimpleEvent("Purchase_all_from_"+itemInAppID);
	}

	public void eventOpenScene(string sceneName){
		flurryLogSimpleEvent("Open_Scene_"+sceneName);
	}

	public void eventSelectItem(string nameItem){
		flurryLogSimpleEvent(nameItem+"_selected");
	}

	public void eventSimple(string nameEvent){
		flurryLogSimpleEvent(nameEvent);
	}

	public void eventWithParameters(string nameEvent, Dictionary<string, string> parameters){
		flurryLogEventWithParameters(nameEvent, parameters);
	}

	public void startEvent(string nameEvent){
		if(isEnableRemoteSegment){
			DebugStartFlurryEvent(nameEvent);		
		}
	}

	public void endTimedEvent(string nameEvent){
		if(isEnableRemoteSegment){
		}
	}
	
	public void calculateSegmentFlurry(){
		#if !UNITY_EDITOR
		string idDevice=SystemInfo.deviceUniqueIdentifier;
		char[] idArray=idDevice.ToCharArray();
		int value = int.Parse(idArray[0].ToString(), System.Globalization.NumberStyles.HexNumber);
		if (value % 2 == 0) {
			segment="A";
		}else{
			segment="B";
		}
		#endif
		SingletonGameObject<ManagerPayment>.Instance.initPayments ();
	}

	//Metodo para apagar jugadas cuando Remote Segment devuelva 0.
	public void RemoteSegmentFlag(bool isCorrect)
	{
		if(isCorrect){
			return;
		}else{
			isEnableRemoteSegment=false;
		}
	}
	
	public string GetSegment(){
		return segment;
	}
	
	public void UnlockAllApp(){
		if (!unlockedAllApp) {
			unlockedAllApp=true;
			PlayerPrefs.SetString(PREF_NAME_UnlockedAllApp,"true");
		}
	}

	public void flurryEventOpenApp(){
		if (!openAppSent) {
			Debug.Log("OPEN_APP");
			calculateSegmentFlurry();
			string firstSessionValue = PlayerPrefs.GetString(PREF_NAME_App_Opened);
			if (string.IsNullOrEmpty(firstSessionValue)) {
				firstSession=true;
				PlayerPrefs.SetString(PREF_NAME_App_Opened,"true");
			}
			
			Debug.Log("close app");
			openAppSent=true;
		}
	}

	public void flurryEventStartSession(CrossPromotion cross){

		Dictionary<string,string> parameters = new Dictionary<string, string>();
		bool isFromCrossMNB1 = false;
		bool isFromCrossMNB2 = false;
		switch (cross) {
		case CrossPromotion.MNB1:
			isFromCrossMNB1=true;
			break;
		case CrossPromotion.MNB2:
			isFromCrossMNB2=true;
			break;
		}
		parameters.Add(FLURRY_EVENT_PARAM_START_CrossPromotionMNB1,isFromCrossMNB1.ToString());
		parameters.Add(FLURRY_EVENT_PARAM_START_CrossPromotionMNB2,isFromCrossMNB2.ToString());
		flurryLogEventWithParameters(FLURRY_EVENT_NAME_Start_Session, parameters);
	}

	public void flurryEventHome(){
		changeGameScene(GameSceneOptions.Home);
		flurryLogSimpleEvent(FLURRY_EVENT_NAME_Home);
	}

	public void flurryEventMenu(MenuOptions menuOption){
		Dictionary<string,string> parameters = new Dictionary<string, string>();
		parameters.Add(FLURRY_EVENT_PARAM_MENU_Selected_Option, menuOption.ToString());
		flurryLogEventWithParameters(FLURRY_EVENT_NAME_Menu, parameters);
	}
	
	public void flurryEventStartGameScreen(GameSceneOptions gameScreen){
		changeGameScene(gameScreen);
		string gameSceneName=selectGameSceneFlurryEventName(gameScreen);
		startEvent(gameSceneName);
	}
	
	public void flurryEventPurchaseInApp(string inAppPaidId, int scene){
		Dictionary<string,string> parameters = new Dictionary<string, string>();
		if (!paidUser) {
			paidUser=true;
			PlayerPrefs.SetString(PREF_NAME_Paid_User,"true");
		}
		GameSceneOptions screen = selectGameSceneByScene(scene);

		int purchaseCount=PlayerPrefs.GetInt(PREF_NAME_PurchaseCount);
		purchaseCount++;
		PlayerPrefs.SetInt(PREF_NAME_PurchaseCount,purchaseCount);

		parameters.Add(FLURRY_EVENT_PARAM_SHOP_InAppPaidId, inAppPaidId);
		parameters.Add(FLURRY_EVENT_PARAM_AccessScene, screen.ToString());
		parameters.Add(FLURRY_EVENT_PARAM_SHOP_PurchaseNumber, purchaseCount.ToString());

		flurryLogEventWithParameters(FLURRY_EVENT_NAME_Purchase_Inapp,parameters);
	}
	
	public void flurryEventTakeAPicture(){
		flurryLogSimpleEvent(FLURRY_EVENT_NAME_Take_A_Picture);
	}

	public void flurryEventRating(int scene){
		GameSceneOptions screen = selectGameSceneByScene(scene);
		Dictionary<string,string> parameters = new Dictionary<string, string>();
		parameters.Add(FLURRY_EVENT_PARAM_AccessScene, screen.ToString());
		flurryLogEventWithParameters(FLURRY_EVENT_NAME_Rating, parameters);
	}

	public void flurryEventBackButton(){
		flurryLogSimpleEvent(FLURRY_EVENT_NAME_Back_Button);
	}

	public void flurryEventNextButton(){
		flurryLogSimpleEvent(FLURRY_EVENT_NAME_Next_Button);
	}

	public void flurryEventCrossPromotionButton(){
		flurryLogSimpleEvent(FLURRY_EVENT_NAME_Cross_Promotion_Button);
	}

	private void purchasesCounterEvent(){  
		string[] bundleIDs = SingletonGameObject<ManagerPayment>.Instance.bundlesID.ToArray();
		int purchasesLength = 0;
		foreach(string inApp in bundleIDs){
			if(inApp != UIManager.inAppIDAll && UIManager.HasBought(inApp)) {
				purchasesLength++;
			}
		}
		
		if(purchasesLength>3){
			flurryLogSimpleEvent("Purchases_count_3+");
		}else{
			flurryLogSimpleEvent("Purchases_count_"+purchasesLength);
		}
	}


	private void flurryLogSimpleEvent(string eventName){
		if (isEnableRemoteSegment) {
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add(FLURRY_EVENT_PARAM_First_Session,firstSession.ToString());
			parameters.Add(FLURRY_EVENT_PARAM_Paid_User,paidUser.ToString());
			parameters.Add(FLURRY_EVENT_PARAM_Mommy_Selected,mommySelected.ToString());
			parameters.Add(FLURRY_EVENT_PARAM_Unlocked_All_App,unlockedAllApp.ToString());
			DebugFlurryEvent(eventName,parameters);
		}
	}
	
	private void flurryLogEventWithParameters(string eventName, Dictionary<string, string> parameters){
		if (isEnableRemoteSegment) {
			parameters.Add(FLURRY_EVENT_PARAM_First_Session, firstSession.ToString());
			parameters.Add(FLURRY_EVENT_PARAM_Paid_User, paidUser.ToString());
			parameters.Add(FLURRY_EVENT_PARAM_Mommy_Selected, mommySelected.ToString());
			parameters.Add(FLURRY_EVENT_PARAM_Unlocked_All_App, unlockedAllApp.ToString());
			DebugFlurryEvent(eventName, parameters);
		}
	}	
	
	private void flurryLogEndTimedEventWithParameters(string eventName, Dictionary<string, string> parameters){
		if (isEnableRemoteSegment) {
			parameters.Add(FLURRY_EVENT_PARAM_First_Session, firstSession.ToString());
			parameters.Add(FLURRY_EVENT_PARAM_Paid_User, paidUser.ToString());
			parameters.Add(FLURRY_EVENT_PARAM_Mommy_Selected, mommySelected.ToString());
			parameters.Add(FLURRY_EVENT_PARAM_Unlocked_All_App, unlockedAllApp.ToString());
			DebugFlurryEvent(eventName, parameters);
		}
	}
	
	private void flurryEventGameScreen(GameSceneOptions gameSceneOption, Dictionary<string,string> parameters){
		string gameSceneName = selectGameSceneFlurryEventName(gameSceneOption);
		flurryLogEndTimedEventWithParameters(gameSceneName,parameters);
		isPlayingPage1=false;
		isPlayingPage2=false;
		isMotherDressUp=false;
		isBabyDressUp=false;
	}
	
	private string selectGameSceneFlurryEventName(GameSceneOptions gameSceneOption){
		string gameSceneName = string.Empty;
		switch(gameSceneOption){
		case GameSceneOptions.MommyMedicalCare:
			gameSceneName=FLURRY_EVENT_NAME_GAME_MommyMedicalCare;
			break;
		case GameSceneOptions.ActivitiesMommy:
			gameSceneName=FLURRY_EVENT_NAME_GAME_ActivitiesMommy;
			break;
		case GameSceneOptions.DecorationBabyRoom:
			gameSceneName=FLURRY_EVENT_NAME_GAME_DecorationBabyRoom;
			break;
		case GameSceneOptions.BabyCare:
			gameSceneName=FLURRY_EVENT_NAME_GAME_BabyCare;
			break;
		case GameSceneOptions.DressUp:
			gameSceneName=FLURRY_EVENT_NAME_GAME_DressUp;
			break;
		case GameSceneOptions.BabyShower:
			gameSceneName=FLURRY_EVENT_NAME_GAME_BabyShower;
			break;
		}
		return gameSceneName;
	}
	
	private GameSceneOptions selectGameSceneByScene(int scene){
		GameSceneOptions gameScene = GameSceneOptions.Home;
		switch(scene){
		case 1:
			gameScene=GameSceneOptions.Home;
			break;
		case 2:
			gameScene=GameSceneOptions.MommyMedicalCare;
			break;
		case 3:
			gameScene=GameSceneOptions.ActivitiesMommy;
			break;
		case 4:
			gameScene=selectGameSceneInBabyCare();
			break;
		case 5:
			gameScene=GameSceneOptions.DressUp;
			break;
		case 6:
			gameScene=GameSceneOptions.BabyShower;
			break;
		}
		return gameScene;
	}
	
	private GameSceneOptions selectGameSceneInBabyCare(){
		GameSceneOptions gameScene = GameSceneOptions.DecorationBabyRoom;
		UIRootScene4 uiRootScene4 = GameObject.Find("UI Root").GetComponent<UIRootScene4>();
		if (uiRootScene4 != null) {
			int subScene = uiRootScene4.obtainCurrentSubScene();
			switch(subScene){
			case 0:
				gameScene=GameSceneOptions.DecorationBabyRoom;
				break;
			case 1:
				gameScene=GameSceneOptions.BabyCare;
				break;
			case 2:
				gameScene=GameSceneOptions.BabyCare;
				break;
			}
		}
		return gameScene;
	}

	private void checkSessionTime(){

		if((int)timeSession==1 &&  !timeSession1Sent){
			timeSession1Sent = true;
			flurryLogSimpleEvent("User_session_time_<10");
			
		}else if((int)timeSession==10 &&  !timeSession2Sent){
			timeSession2Sent = true;
			flurryLogSimpleEvent("User_session_time_10_to_1min");
			
		}else if((int)timeSession==60 &&  !timeSession3Sent){
			timeSession3Sent = true;
			flurryLogSimpleEvent("User_session_time_>1min");
		}
	}

	private void DebugStartFlurryEvent(string eventName) {
		Debug.Log("----------FLURRY START EVENT: "+eventName);
	}

	private void DebugFlurryEvent(string eventName, Dictionary<string, string> parameters) {
		string parameterDebug = string.Empty;
		foreach (KeyValuePair<string,string> param in parameters) {
			parameterDebug+=param.ToString()+", ";
		}
		Debug.Log("----------FLURRY EVENT: "+eventName+". Parameters: "+parameterDebug);
	}
	


	private void changeGameScene(GameSceneOptions newGameScene){
		if (currentGameScene!=GameSceneOptions.Home) {
			switch (currentGameScene){
			case GameSceneOptions.MommyMedicalCare:
				flurryEventEndGameScreenMommyMedicalCare();
				break;
			case GameSceneOptions.ActivitiesMommy:
				flurryEventEndGameScreenActivitiesMommy();
				break;
			case GameSceneOptions.DecorationBabyRoom:
				flurryEventEndGameScreenDecorationBabyRoom();
				break;
			case GameSceneOptions.BabyCare:
				flurryEventEndGameScreenBabyCare();
				break;
			case GameSceneOptions.DressUp:
				flurryEventEndGameScreenDressUp();
				break;
			case GameSceneOptions.BabyShower:
				flurryEventEndGameScreenBabyShower();
				break;
			}
		}
		currentGameScene = newGameScene;
	}
	
	private void flurryEventEndGameScreenMommyMedicalCare(){
		Dictionary<string,string> parameters = new Dictionary<string, string>();
		parameters.Add(FLURRY_EVENT_PARAM_GAME_Page_1,isPlayingPage1.ToString());
		parameters.Add(FLURRY_EVENT_PARAM_GAME_Page_2,isPlayingPage2.ToString());
		flurryEventGameScreen(GameSceneOptions.MommyMedicalCare, parameters);
	}
	
	private void flurryEventEndGameScreenActivitiesMommy(){
		Dictionary<string,string> parameters = new Dictionary<string, string>();
		parameters.Add(FLURRY_EVENT_PARAM_GAME_PlaysInScene,isPlayingPage1.ToString());
		flurryEventGameScreen(GameSceneOptions.ActivitiesMommy, parameters);
	}
	
	private void flurryEventEndGameScreenDecorationBabyRoom(){
		Dictionary<string,string> parameters = new Dictionary<string, string>();
		parameters.Add(FLURRY_EVENT_PARAM_GAME_PlaysInScene,isPlayingPage1.ToString());
		flurryEventGameScreen(GameSceneOptions.DecorationBabyRoom, parameters);
	}

	private void flurryEventEndGameScreenBabyCare(){
		Dictionary<string,string> parameters = new Dictionary<string, string>();
		parameters.Add(FLURRY_EVENT_PARAM_GAME_Page_1,isPlayingPage1.ToString());
		parameters.Add(FLURRY_EVENT_PARAM_GAME_Page_2,isPlayingPage2.ToString());
		flurryEventGameScreen(GameSceneOptions.BabyCare, parameters);
	}
	
	private void flurryEventEndGameScreenDressUp(){
		Dictionary<string,string> parameters = new Dictionary<string, string>();
		parameters.Add(FLURRY_EVENT_PARAM_GAME_MotherDressUp,isMotherDressUp.ToString());
		parameters.Add(FLURRY_EVENT_PARAM_GAME_BabyDressUp,isBabyDressUp.ToString());
		flurryEventGameScreen(GameSceneOptions.DressUp, parameters);
	}
	
	private void flurryEventEndGameScreenBabyShower(){
		Dictionary<string,string> parameters = new Dictionary<string, string>();
		parameters.Add(FLURRY_EVENT_PARAM_GAME_PlaysInScene,isPlayingPage1.ToString());
		flurryEventGameScreen(GameSceneOptions.BabyShower, parameters);
	}

	private void adjustSimpleEvent(string eventName){
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
		}
	}
}
