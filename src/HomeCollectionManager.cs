/*
 * Chooses which cross-promotion buttons, in-game promo button and special popup to show, using a
 * JSON config and a check of which promoted apps are already on the device. On start it reads the
 * stored local config for the Android platform plus the AB-test suffix, then downloads a fresh
 * JSON. Once that JSON is imported, the local config is read again and the device time zone is
 * queried. The time zone and system language decide soft-launch mode, which switches every lookup
 * to the softLaunch arrays; the button list, promo button and popup are then chosen by checking
 * each scheme as an Android package. UI scripts read the results through the getters, and the
 * whole pipeline runs again when a different level loads.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

public class HomeCollectionManager : com.CYNORIX.GameManagerFramework.Base.SingletonGameObjectCYNORIX<HomeCollectionManager>
{
	public HomeCollectionConfigAsset localConfig;
	public List<GameObject> Buttons2Prefabs = new List<GameObject>();
	public List<GameObject> Buttons3Prefabs = new List<GameObject>();
	public List<GameObject> Buttons4Prefabs = new List<GameObject>();
	public List<GameObject> Buttons5Prefabs = new List<GameObject>();
	public List<GameObject> Buttons6Prefabs = new List<GameObject>();
	public List<GameObject> Buttons7Prefabs = new List<GameObject>();
	public List<GameObject> Buttons8Prefabs = new List<GameObject>();
	public List<GameObject> Buttons9Prefabs = new List<GameObject>();
	/// <summary>
	/// Entry picked by GetLocalConfig; every selection and template lookup reads it, so it must be
	/// set before the download callback or GetFinalTemplate runs.
	/// </summary>
	public HomeCollectionConfigItem currentConfig;

	private const string CONFIG_ANDROID = "Android";
	private const string CONFIG_IPAD = "Ipad";
	private const string CONFIG_IPHONE = "Iphone";

	private const string JSON_NAME = "homeCollectionConfig.json";
	private const string SERVER_URL = "https://promo.example/HomeCollection/MNB";

	private const string SPLIT_SEPARATOR = "@_@";

	private const float TIME_OUT = 10.0f;

	/// <summary>
	/// Buttons to display, in order: apps not installed come first, and installed apps fill any
	/// leftover slots once every configured button has been checked.
	/// </summary>
	private List<HCConfigButton> _finalButtons = new List<HCConfigButton>();
	/// <summary>
	/// Installed apps seen while slots were still open, kept only as a fallback for _finalButtons.
	/// </summary>
	private List<HCConfigButton> _alreadyInstalledButtons = new List<HCConfigButton>();

	private IngamePromoButton _ingamePromoButton;
	/// <summary>
	/// Promo button from the previous LoadIngamePromoButton pass, compared with the current one to
	/// tell whether cached textures are stale.
	/// </summary>
	private IngamePromoButton _lastIngamePromoButton;
	/// <summary>
	/// Open slots left in _finalButtons; FillButtonList sets it from the configured count and it
	/// drops by one for each app that is not installed.
	/// </summary>
	private int _remainingButtons;
	/// <summary>
	/// Set once a promo app that is not installed has been chosen, which locks that choice against
	/// later checks.
	/// </summary>
	private bool _ingameButtonFound;
	/// <summary>
	/// Decided in GetDeviceTimeZoneCallback; switches every config lookup to the softLaunch fields.
	/// </summary>
	private bool _isSoftLaunch;
	private bool _ready;
	/// <summary>
	/// Sent with texture requests; keeps "0" until an imported config supplies a non-empty
	/// imagesVersion.
	/// </summary>
	private string _imagesVersion = "0";
	private string _devicePlatformId;
	private ConfigIngamePromoButton _configIngamePromo;
	private Texture2D _ingamePromoTexture;
	private Texture2D _ingamePopupTexture;
	private SpecialPromoPopUp _specialPromoPopUp;
	private bool _specialPopUpFound;
	private bool _specialPopUpLoaded;

	private bool _firstTimeHome = true;

	#region Plugins

	// Basic IOS calls
	//
	[DllImport("__Internal")]
	private static extern void UtilIOSPlugin_SetConnector(string gameObjectName);

	[DllImport("__Internal")]
	private static extern void UtilIOSPlugin_CanOpenUrl(string closedMethod, string urlScheme);

	[DllImport("__Internal")]
	private static extern void UtilIOSPlugin_GetDeviceTimeZone(string closedMethod);

	#endregion

	// Unity calls ---------------------------

	protected virtual void Start ()
	{
		if (localConfig == null)
		{
			Debug.LogWarning("[HomeCollectionManager] localConfig == NULL");
		}
		Initialize();
	}

	// All Initializations here
    public override void Initialize()
    {
        // Guarded so that repeated Initialize calls don't start another download.
        if (_ready)
		{
			return;
		}

		GetLocalConfig(true);
		GetServerConfig();

        _ready = true;
    }

	/// <summary>
	/// Static, so it outlives instances; it starts at 0, so level 0 loading first triggers no
	/// reload.
	/// </summary>
	private static int _level = 0;

	void OnLevelWasLoaded(int level)
	{
		if(_level != level)
		{
			_level = level;
			// AssignInstalledButtonToList only appends, so both lists must be emptied here or
			// buttons from the last pass would stay.
			_finalButtons.Clear();
			_alreadyInstalledButtons.Clear();
			GetLocalConfig(true);
			GetServerConfig();
		}
	}

	protected override void OnDestroy ()
	{
		base.OnDestroy ();
		currentConfig = null;
	}

	/// <summary>
	/// Returns the scheme unchanged; callers use the result as the app id for analytics.
	/// </summary>
	public string AppIdForScheme(string scheme)
	{
		return scheme;
	}

	public List<HCConfigButton> GetFinalButtons()
	{
		return _finalButtons;
	}

	public GameObject GetFinalTemplate()
	{
		GameObject retVal = null;

		// Counts 2 to 9 map to the matching prefab list; any other count leaves the result null.
		int numButtons = _isSoftLaunch ? currentConfig.softLaunchNumberOfButtons : currentConfig.numberOfButtons;
		switch (numButtons)
		{
			case 2:
			{
				retVal = CheckAvailableTemplate(Buttons2Prefabs);
				break;
			}
			case 3:
			{
				retVal = CheckAvailableTemplate(Buttons3Prefabs);
				break;
			}
			case 4:
			{
				retVal = CheckAvailableTemplate(Buttons4Prefabs);
				break;
			}
			case 5:
			{
				retVal = CheckAvailableTemplate(Buttons5Prefabs);
				break;
			}
			case 6:
			{
				retVal = CheckAvailableTemplate(Buttons6Prefabs);
				break;
			}
			case 7:
			{
				retVal = CheckAvailableTemplate(Buttons7Prefabs);
				break;
			}
			case 8:
			{
				retVal = CheckAvailableTemplate(Buttons8Prefabs);
				break;
			}
			case 9:
			{
				retVal = CheckAvailableTemplate(Buttons9Prefabs);
				break;
			}
		}

		return retVal;
	}
	
	public string GetImagePathForButtonType(HomeCollectionButtonType type)
	{
		// Stays empty for any button type not listed below.
		string iconPath = string.Empty;
		
		switch (type)
		{
			case HomeCollectionButtonType.BUTTON_TYPE_1:
			{
				iconPath = localConfig.configList.imagePath1;
				break;
			}
			case HomeCollectionButtonType.BUTTON_TYPE_2:
			{
                iconPath = localConfig.configList.imagePath2;
				break;
			}
			case HomeCollectionButtonType.BUTTON_TYPE_3:
			{
                iconPath = localConfig.configList.imagePath3;
				break;
			}
			case HomeCollectionButtonType.BUTTON_TYPE_4:
			{
                iconPath = localConfig.configList.imagePath4;
				break;
			}
			case HomeCollectionButtonType.BUTTON_TYPE_5:
			{
                iconPath = localConfig.configList.imagePath5;
				break;
			}
		}
		
		return iconPath;
	}

	public string GetImagePathForIngamePromoButton()
	{
		return localConfig.configList.imagePathIngamePromoButton;
	}

	public string GetImagePathForIngamePromoPopUp()
	{
		return localConfig.configList.imagePathIngamePromoPopUp;
	}

	public string GetImagePathForPromotion()
	{
		// Uses the system language name, such as Spanish; a name missing from promoImageLanguages
		// falls back to English, so a promotions path of "promos/" gives "promos/Spanish/" or
		// "promos/English/".
		string currentLanguage = Application.systemLanguage.ToString();
		if(!com.CYNORIX.GameManagerFramework.Base.SingletonGameObjectCYNORIX<HomeCollectionManager>.Instance.localConfig.configList.promoImageLanguages.Contains(currentLanguage))
		{
			currentLanguage = "English";
		}

		return localConfig.configList.imagePathPromotions + currentLanguage + "/";
	}

	public string GetImagePathForSpecialPromoPopUp()
	{
		return localConfig.configList.imagePathSpecialPromoPopUp;
	}

	public IngamePromoButton GetIngamePromoButton()
	{
		return _ingamePromoButton;
	}

	public Texture2D GetIngamePromoTexture()
	{
		return _ingamePromoTexture;
	}

	public Texture2D GetIngamePopupTexture()
	{
		return _ingamePopupTexture;
	}

	public SpecialPromoPopUp GetSpecialPromoPopUp()
	{
		return _specialPromoPopUp;
	}

	public bool IsFirstTimeHome()
	{
		return _firstTimeHome;
	}
	
	public bool IsSpecialPopUpLoaded()
	{
		return _specialPopUpLoaded;
	}

	public void SetFirstTimeHome(bool isFirstTime)
	{
		_firstTimeHome = isFirstTime;
	}

	public void SetIngamePromoTexture(Texture2D texture)
	{
		_ingamePromoTexture = texture;
	}

	public void SetIngamePopupTexture(Texture2D texture)
	{
		_ingamePopupTexture = texture;
	}

	public bool ShouldRefreshIngamePromoTextures()
	{
		bool retVal = false;
		// True when both textures are missing, when either pass found no button, or when the
		// scheme or image changed; the cache is reused only for an identical button with at least
		// one texture.
		if(((_ingamePromoTexture == null) && (_ingamePopupTexture == null)) || 
		   (_lastIngamePromoButton == null) || (_ingamePromoButton == null) ||
		   ((_lastIngamePromoButton.scheme != _ingamePromoButton.scheme) || (_lastIngamePromoButton.image != _ingamePromoButton.image)))
		{
			retVal = true;
		}

		return retVal;
	}

	public void SetSpecialPopUpLoaded(bool isLoaded)
	{
		_specialPopUpLoaded = isLoaded;
	}

	// Private methods -----------------------

	private void AssignIngamePromoButton(IngamePromoButton button, bool isInstalled)
	{
		// The first app found not installed is locked in, and an installed app is kept only while
		// nothing else is assigned. Installed A, then B and C not installed, gives B. The position
		// is written onto the config entry itself.
		if(!_ingameButtonFound)
		{
			if(!isInstalled)
			{
				_ingamePromoButton = button;
				_ingamePromoButton.position = GetIngamePromoButtonPositionForString(currentConfig.ingamePromoPosition);
				_ingameButtonFound = true;
			}
			else if(_ingamePromoButton == null)
			{
				_ingamePromoButton = button;
				_ingamePromoButton.position = GetIngamePromoButtonPositionForString(currentConfig.ingamePromoPosition);
			}
		}
	}

	private void AssignInstalledButtonToList(HCConfigButton button, bool isInstalled)
	{
		AnalyticsManager.GetInstance().TrackHomeCollectionAppCheck(AppIdForScheme(button.scheme), isInstalled);
		// Installed apps are recorded only while slots remain, so checks made after the list fills
		// change nothing; the analytics call above still runs for each one.
		if(_remainingButtons > 0)
		{
			if(!isInstalled)
			{
				_finalButtons.Add(button);
				_remainingButtons--;
			}
			else
			{
				button.installed = true;
				_alreadyInstalledButtons.Add(button);
			}
		}

		// Once all buttons are checked, open slots take installed apps in config order. With 3
		// slots, A, B and C installed and D not, D takes one slot, the fourth check makes the
		// total 4, and A and B are appended, giving D, A, B.
		int maxElements = _isSoftLaunch ? currentConfig.softLaunchButtons.Length : currentConfig.buttons.Length;
		if(_remainingButtons > 0 && (_finalButtons.Count + _alreadyInstalledButtons.Count) == maxElements)
		{
			for(int i = 0; i < _remainingButtons; i++)
			{
				_finalButtons.Add(_alreadyInstalledButtons[i]);
			}
		}
	}

	private void AssignSpecialPromoPopUpButton(SpecialPromoPopUp popUp, bool isInstalled)
	{
		if(!_specialPopUpFound)
		{
			if(!isInstalled)
			{
				_specialPromoPopUp = popUp;
				_specialPopUpFound = true;
			}
			else if(_specialPromoPopUp == null)
			{
				_specialPromoPopUp = popUp;
			}
		}
	}

	private void CheckAppInstalled(HCConfigButton button)
	{
		// The scheme is treated as an Android package name; a null launch intent and a thrown
		// exception both count as not installed.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
		
		AndroidJavaObject launchIntent = null;
		try
		{
			launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", button.scheme);
		}
		catch(System.Exception e)
		{
			Debug.Log("Error, Adroid app not installed " + e.Message);
		}
		
		bool isInstalled = false;
		
		if(launchIntent != null)
		{
			isInstalled = true;
		}

		AssignInstalledButtonToList(button, isInstalled);
	}

	private void CheckAppInstalledForIngamePromoButton(IngamePromoButton button)
	{
		// Same package check as CheckAppInstalled, feeding the in-game promo choice.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
		
		AndroidJavaObject launchIntent = null;
		try
		{
			launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", button.scheme);
		}
		catch(System.Exception e)
		{
			Debug.Log("Error, Adroid app not installed " + e.Message);
		}
		
		bool isInstalled = false;
		
		if(launchIntent != null)
		{
			isInstalled = true;
		}
		
		AssignIngamePromoButton(button, isInstalled);
	}

	private void CheckAppInstalledForSpecialPromoPopUp(SpecialPromoPopUp popUp)
	{
		// Same package check, feeding the special popup choice.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
		
		AndroidJavaObject launchIntent = null;
		try
		{
			launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", popUp.scheme);
		}
		catch(System.Exception e)
		{
			Debug.Log("Error, Adroid app not installed " + e.Message);
		}
		
		bool isInstalled = false;
		
		if(launchIntent != null)
		{
			isInstalled = true;
		}

		AssignSpecialPromoPopUpButton(popUp, isInstalled);
	}

	private GameObject CheckAvailableTemplate(List<GameObject> prefabList)
	{
		GameObject retVal = null;
		
		string templateString = _isSoftLaunch ? currentConfig.softLaunchTemplate : currentConfig.template;

		// Keeps the latest prefab whose name contains MULTI or the upper-case platform id, and
		// stops at the prefab named exactly like the template. With [X_MULTI, T_ANDROID, Y_MULTI]
		// and template T_ANDROID the result is T_ANDROID; with no exact match it is the last
		// candidate. Needs _devicePlatformId set by GetLocalConfig.
		foreach(GameObject template in prefabList)
		{
			// If Multi Template was saved
			if(template.name.Contains("MULTI"))
			{
				retVal = template;
			}
			// If Platform-Specific Template was saved
			else if(template.name.Contains(_devicePlatformId.ToUpper()))
			{
				retVal = template;
			}

			// We found our template
			if(template.name == templateString)
			{
				break;
			}
		}

		return retVal;
	}
	
	private void FillButtonList()
	{
		// Resets the open slots before the checks; the Android checks run synchronously, so the
		// list is complete when this returns.
		_remainingButtons = _isSoftLaunch ? currentConfig.softLaunchNumberOfButtons : currentConfig.numberOfButtons;

		foreach(HCConfigButton button in _isSoftLaunch ? currentConfig.softLaunchButtons : currentConfig.buttons)
		{
			// Check if app is installed
			CheckAppInstalled(button);
		}
	}

	private HCConfigButton GetButtonForScheme(string scheme)
	{
		HCConfigButton button = null;
		// Returns the first button with a matching scheme, or null when none matches.
		foreach(HCConfigButton bttn in _isSoftLaunch ? currentConfig.softLaunchButtons : currentConfig.buttons)
		{
			if(bttn.scheme == scheme)
			{
				button = bttn;
				break;
			}
		}
		return button;
	}

	public string GetImagesVersion()
	{
		return _imagesVersion;
	}
	
	private IngamePromoButton GetIngamePromoButtonForScheme(string scheme)
	{
		IngamePromoButton ingameButton = null;
		foreach(IngamePromoButton promoButton in _isSoftLaunch ? currentConfig.softLaunchIngamePromoButtons : currentConfig.ingamePromoButtons)
		{
			if(promoButton.scheme == scheme)
			{
				ingameButton = promoButton;
				break;
			}
		}
		return ingameButton;
	}

	private IngamePromoButtonPosition GetIngamePromoButtonPositionForString(string position)
	{
		IngamePromoButtonPosition pos = IngamePromoButtonPosition.HOME;
		// Any other string, null included, maps to HOME.
		if(position == IngamePromoButtonPosition.ACTIVITY.ToString())
		{
			pos = IngamePromoButtonPosition.ACTIVITY;
		}
		return pos;
	}

	private SpecialPromoPopUp GetSpecialPromoPopUpForScheme(string scheme)
	{
		SpecialPromoPopUp specialPopUp = null;
		foreach(SpecialPromoPopUp promoPopUp in _isSoftLaunch ? currentConfig.softLaunchSpecialPromoPopUps : currentConfig.specialPromoPopUps)
		{
			if(promoPopUp.scheme == scheme)
			{
				specialPopUp = promoPopUp;
				break;
			}
		}
		return specialPopUp;
	}

	private void GetTimeZone()
	{
		// Reads the time-zone id from a native Android class and continues synchronously in
		// GetDeviceTimeZoneCallback.
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.ralrotro.devicetimezone.DeviceTimeZone");
		string timeZone = androidJavaClass.CallStatic<string>("getDeviceTimeZone");
		GetDeviceTimeZoneCallback(timeZone);
	}

	private void LoadIngamePromoButton()
	{
		// Saves the previous choice for ShouldRefreshIngamePromoTextures before clearing it.
		_lastIngamePromoButton = _ingamePromoButton;
		_ingamePromoButton = null;
		_ingameButtonFound = false;
		if(currentConfig.ingamePromoActive)
		{
			foreach(IngamePromoButton promoButton in _isSoftLaunch ? currentConfig.softLaunchIngamePromoButtons : currentConfig.ingamePromoButtons)
			{
				// An entry flagged special wins without any install check; otherwise every entry
				// is checked and AssignIngamePromoButton makes the choice.
				if(promoButton.special)
				{
					// Assign ingame button
					_ingamePromoButton = promoButton;
					_ingamePromoButton.position = GetIngamePromoButtonPositionForString(currentConfig.ingamePromoPosition);
					break;
				}
			}

			int maxElements = _isSoftLaunch ? currentConfig.softLaunchIngamePromoButtons.Length : currentConfig.ingamePromoButtons.Length;
			if(_ingamePromoButton == null)
			{
				for(int i = 0; i < maxElements; i++)
				{
					IngamePromoButton promoButton = _isSoftLaunch ? currentConfig.softLaunchIngamePromoButtons[i] : currentConfig.ingamePromoButtons[i];

					// Check if app is installed
					CheckAppInstalledForIngamePromoButton(promoButton);
				}
			}
		}
	}

	private void LoadSpecialPromoPopUp()
	{
		// Same selection as LoadIngamePromoButton: a special entry wins, otherwise the first app
		// not installed, with the first installed app as a fallback.
		_specialPromoPopUp = null;
		_specialPopUpFound = false;
		if(currentConfig.specialPromoPopUpActive)
		{
			foreach(SpecialPromoPopUp promoPopUp in _isSoftLaunch ? currentConfig.softLaunchSpecialPromoPopUps : currentConfig.specialPromoPopUps)
			{
				if(promoPopUp.special)
				{
					// Assign special popup
					_specialPromoPopUp = promoPopUp;
					break;
				}
			}

			int maxElements = _isSoftLaunch ? currentConfig.softLaunchSpecialPromoPopUps.Length : currentConfig.specialPromoPopUps.Length;
			if(_specialPromoPopUp == null)
			{
				for(int i = 0; i < maxElements; i++)
				{
					SpecialPromoPopUp promoPopUp = _isSoftLaunch ? currentConfig.softLaunchSpecialPromoPopUps[i] : currentConfig.specialPromoPopUps[i];
					
					// Check if app is installed
					CheckAppInstalledForSpecialPromoPopUp(promoPopUp);
				}
			}
		}
	}

	// iOS Callbacks ----------------------------

	private void CanOpenUrlCallback(string response)
	{
		string[] separator = new string[] {SPLIT_SEPARATOR};
		// The response is a scheme and a True/False flag joined by the separator, such as
		// "pkg@_@False"; bool.Parse throws on any other flag text.
		HCConfigButton button = GetButtonForScheme(response.Split(separator, System.StringSplitOptions.None)[0]);
		AssignInstalledButtonToList(button, bool.Parse(response.Split(separator, System.StringSplitOptions.None)[1]));
	}

	private void CanOpenUrlIngamePromoCallback(string response)
	{
		string[] separator = new string[] {SPLIT_SEPARATOR};
		IngamePromoButton button = GetIngamePromoButtonForScheme(response.Split(separator, System.StringSplitOptions.None)[0]);
		AssignIngamePromoButton(button, bool.Parse(response.Split(separator, System.StringSplitOptions.None)[1]));
	}

	private void CanOpenUrlSpecialPromoPopUpCallback(string response)
	{
		string[] separator = new string[] {SPLIT_SEPARATOR};
		SpecialPromoPopUp popUp = GetSpecialPromoPopUpForScheme(response.Split(separator, System.StringSplitOptions.None)[0]);
		AssignSpecialPromoPopUpButton(popUp, bool.Parse(response.Split(separator, System.StringSplitOptions.None)[1]));
	}

	private void GetDeviceTimeZoneCallback(string response)
	{
		// Must be set before the three loaders run, because they all read it. Soft launch needs
		// the system language name to equal softLaunchLanguage and the time zone to be listed in
		// softLaunchTimezones.
		_isSoftLaunch = ((Application.systemLanguage.ToString() == currentConfig.softLaunchLanguage) && currentConfig.softLaunchTimezones.Contains(response));
		FillButtonList();
		LoadIngamePromoButton();
		LoadSpecialPromoPopUp();
	}

	// Server Calls --------------------------
	
	private void OnJsonDownloadFinished(bool error, string failName, string response, bool readedFromServer)
	{
		// On error nothing below runs, so no time-zone step or selection follows this download.
		if(!error)
		{
			if(localConfig.ImportFromJsonString(response))
			{
				GetLocalConfig(true); // After import is done we read again the local config to update the data
			}

			// Reached even when the import fails, so selection then uses the config read before.
			GetTimeZone();

			// Only a non-empty version replaces the current one.
			if(localConfig.configList.imagesVersion != null)
			{
				if(!string.IsNullOrEmpty(localConfig.configList.imagesVersion))
				{
					_imagesVersion = localConfig.configList.imagesVersion;
				}
			}
		}
	}

	private void GetServerConfig ()
	{
		StartCoroutine("_GetConfigFromServer");
	}
	
	private IEnumerator _GetConfigFromServer()
	{
		// The downloader runs as its own coroutine; this wrapper yields once and does not wait for
		// it.
		StartCoroutine(FileDownloader.DownloadFile(SERVER_URL, JSON_NAME, OnJsonDownloadFinished, false, true, true));
		
		yield return null;
	}
	
	// Get New Config Data ( READ from Local JSON File )
	private void GetLocalConfig(bool forceRead = false) 
	{
		if(currentConfig == null || forceRead)
		{
			_devicePlatformId = string.Empty;
			string osId = string.Empty;
			
			// The platform is always Android here; the AB-test suffix picks the config variant.
			_devicePlatformId = CONFIG_ANDROID;
			osId = _devicePlatformId + ABTestManager.GetABTypeSuffix();
			
			currentConfig = localConfig.GetHomeCollectionConfig(osId, true);
		}
	}
}
