/*
 * Single persistent hub that game code calls to report analytics, passing each call on to an
 * Adjust manager, a GameAnalytics manager or both. Awake keeps the first instance, tags the
 * GameAnalytics build versions with the player's A/B suffix, then instantiates both manager
 * prefabs as children and destroys any that is switched off. Each Track method checks its manager
 * for null, so a disabled or missing manager makes the call a no-op.
 */
using UnityEngine;
using System;
using GameAnalyticsSDK;

public class AnalyticsManager : MonoBehaviour
{
	protected static AnalyticsManager instance = null;
	
	public AdjustManager adjustManager;
	public GAManager gameAnalyticsManager;
	public Settings gaSettings;
	
	public bool activateAdjust = true;			//INSPECTORCUTRE
	public bool activateGA = true;				//INSPECTORCUTRE
	
	public GameObject adjustPrefab;				//INSPECTORCUTRE
	public GameObject gameAnalyticsPrefab;		//INSPECTORCUTRE
	
	/// <summary>
	/// Static so the start-app event is sent at most once per process even when a later instance
	/// starts; it is set only when GameAnalytics was there to send it.
	/// </summary>
	private static bool startAppTracked;
	
	private GameObject adjustInstance;
	private GameObject gameAnalyticsInstance;
		
	public static AnalyticsManager GetInstance()
	{		
		if( instance == null )
		{
			// Falls back to searching the scene when called before any Awake has set instance.
			instance = GameObject.FindObjectOfType(typeof(AnalyticsManager)) as AnalyticsManager;
			DontDestroyOnLoad(instance.gameObject);
		}

		return instance;
	}
	
	void Awake()
	{
		if(instance == null)
		{
			instance = this;
			DontDestroyOnLoad(this);
		}
		else if(this != instance)
		{
			// A later copy, such as one in a reloaded scene, removes itself before creating any
			// managers.
			Destroy(gameObject);
			return;
		}

		// Runs before the prefabs are instantiated; an empty suffix from an unknown group leaves
		// the versions unchanged, since every string ends with the empty string.
		string abSuffix = ABTestManager.GetABTypeSuffix();
		SetGAVersionFromABTest(abSuffix);

		adjustInstance = Instantiate(adjustPrefab) as GameObject;
		adjustInstance.transform.SetParent(transform);
		
		gameAnalyticsInstance = Instantiate(gameAnalyticsPrefab) as GameObject;
		gameAnalyticsInstance.transform.SetParent(transform);
		
		adjustManager = adjustInstance.GetComponent<AdjustManager>();
		gameAnalyticsManager = gameAnalyticsInstance.GetComponent<GAManager>();
		
		if(!activateAdjust)
		{
			DestroyAnalyticGameObject(adjustManager);
		}
		
		
		if(!activateGA)
		{
			DestroyAnalyticGameObject(gameAnalyticsManager);
		}
	}

	void Start()
	{
		if(!startAppTracked)
		{
			TrackStartApp();
		}
	}
	
	/// <summary>
	/// Only successful purchases go to Adjust; cancel and error reach GameAnalytics alone. The
	/// loaded scene name goes along as the scene id.
	/// </summary>
	public void TrackPurchaseOk(string purchaseId)
	{
		if(adjustManager != null)
		{
			adjustManager.SendEventPurchase(purchaseId);
		}
		
		if(gameAnalyticsManager != null)
		{
			Debug.Log("ENTRA EN EL ENVIO DE PAGO DE GA");
			string sceneId = Application.loadedLevelName;
			gameAnalyticsManager.SendPurchase(purchaseId, sceneId, GAPurchaseResultType.OK);
		}
	}
	
	public void TrackPurchaseCancel(string purchaseId)
	{
		if(gameAnalyticsManager != null)
		{
			string sceneId = Application.loadedLevelName;
			gameAnalyticsManager.SendPurchase(purchaseId, sceneId, GAPurchaseResultType.CANCEL);
		}
	}
	
	public void TrackPurchaseError(string purchaseId)
	{
		if(gameAnalyticsManager != null)
		{
			string sceneId = Application.loadedLevelName;
			gameAnalyticsManager.SendPurchase(purchaseId, sceneId, GAPurchaseResultType.ERROR);
		}
	}
	
	public void TrackPlayInScene(AnalyticsCharacterType character)
	{
		string sceneId = Application.loadedLevelName;
		if(gameAnalyticsManager != null)
		{
			gameAnalyticsManager.ManageStartZone(sceneId, character);
		}
	}

	public void TrackCrossPromotion()
	{
		if(adjustManager != null)
		{
			adjustManager.SendCrossPromotion();
		}
	}

	public void TrackShowInterstitial()
	{
		if(adjustManager != null)
		{
			adjustManager.SendShowInterstitial();
		}
	}
	
	public void TrackStartApp()
	{
		if(gameAnalyticsManager != null)
		{
			gameAnalyticsManager.SendStartApp();
			startAppTracked = true;
		}
	}
	
	public void TrackNavigation(AnalyticsNavigationType screen, string optionalParam=null)
	{	
		if(gameAnalyticsManager != null)
		{
			gameAnalyticsManager.SendNavigation(screen, optionalParam);
		}
	}
	
	public void TrackNavigationSpecialPopUp(AnalyticsNavigationType screen, AnalyticsSpecialPopUpAction action, string appId)
	{
		if(gameAnalyticsManager != null)
		{
			gameAnalyticsManager.SendNavigationSpecialPopUp(screen, action, appId);
		}
	}
	
	public void TrackHomeCollectionAppCheck(string appId, bool installed)
	{
		if(gameAnalyticsManager != null)
		{
			gameAnalyticsManager.SendHomeCollectionAppCheck(appId, installed);
		}
	}

	#region A/B METHODS

	private bool _IsGAVersionFromABTestSet(string gaVersion, string abSuffix)
	{
		return gaVersion.EndsWith(abSuffix);
	}

	/// <summary>
	/// Appends the suffix to each GameAnalytics build string that does not already end with it:
	/// "1.0" with "_B" becomes "1.0_B", and a second call leaves it as is, so repeated calls do not
	/// stack suffixes.
	/// </summary>
	public void SetGAVersionFromABTest(string abSuffix)
	{
		if(gaSettings == null)
		{
			Debug.LogWarning("[AnalyticsManager] GASettings == NULL");
			return;
		}

		if(gaSettings.Build != null)
		{
			for(int i = 0; i < gaSettings.Build.Length; i++)
			{
				if(!_IsGAVersionFromABTestSet(gaSettings.Build[i], abSuffix))
				{
					Debug.Log(string.Format("[AnalyticsManager] Modificamos GA version {0}->{1}", gaSettings.Build[i], gaSettings.Build[i]+abSuffix));
					gaSettings.Build[i] = gaSettings.Build[i] + abSuffix;
				}
			}
		}
	}

	#endregion
	
	private void DestroyAnalyticGameObject(MonoBehaviour mono)
	{
		if(mono != null)
		{
			Destroy(mono.gameObject);
		}
	}
}
