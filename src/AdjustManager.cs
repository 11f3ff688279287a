/*
 * Starts the Adjust SDK in Awake and sends its tracking events. Awake picks the platform config,
 * sets log level and environment, then starts Adjust with that config's app token. The Send
 * methods later read event tokens from the same config, so they rely on Awake having run. Purchase
 * ids are mapped to a tier through purchaseEventsConfig, then the tier to a token.
 */
using UnityEngine;
using com.adjust.sdk;

public class AdjustManager : MonoBehaviour 
{
	public AdjustEventsConfig iOSConfig;
	public AdjustEventsConfig androidConfig;
	public AdjustPurchaseEventsConfig purchaseEventsConfig;
	
	public DeployMode deployMode;
	public Device device;
	
	public bool activateLog = true;
	
	private Adjust adjust;
	private AdjustEventsConfig currentAdjustConfig;

	void Awake()
	{
		ConfigureAdjustComponent();
	}

	#region PRIVATE METHODS ADJUST
	private void ConfigureAdjustComponent()
	{
		adjust = GetComponent<Adjust>();
		if(adjust == null) 
		{
		#pragma warning disable 642
			adjust = gameObject.AddComponent<Adjust>();
		#pragma warning restore 642
		}

		// Both must run before the token is read: ConfigureDevice sets currentAdjustConfig, and
		// ConfigureDeployMode sets the log level and environment copied into AdjustConfig below.
		ConfigureDevice();
		ConfigureDeployMode();
		
		adjust.appToken = currentAdjustConfig.appToken;
		
		AdjustConfig configAdjust = new AdjustConfig(adjust.appToken, adjust.environment);
		configAdjust.setLogLevel(adjust.logLevel);
		configAdjust.setEventBufferingEnabled(false);

		Adjust.start(configAdjust);
	}
	
	private void ConfigureDevice()
	{
		device = Device.ANDROID;
		
		if(device == Device.ANDROID)
		{
			currentAdjustConfig = androidConfig;
		}
		else
		{
			currentAdjustConfig = iOSConfig;
		}
	}
	
	private void ConfigureDeployMode()
	{
		deployMode = DeployMode.PRODUCTION;
		if(deployMode == DeployMode.DEVELOPMENT)
		{
			if(activateLog)
			{
				adjust.logLevel = AdjustLogLevel.Debug;
			}
			else
			{
				adjust.logLevel = AdjustLogLevel.Error;
			}

			adjust.environment = AdjustEnvironment.Sandbox;
		}
		else
		{
			adjust.logLevel = AdjustLogLevel.Error;
			adjust.environment = AdjustEnvironment.Production;
		}
	}

	/// <summary>
	/// Returns null when the tier map is unassigned or the id is unknown or maps to NONE, which
	/// makes SendEventPurchase send nothing; an id mapped to TIER2 returns eventTier2 of the
	/// platform config.
	/// </summary>
	private string GetPurchaseEventId(string purchaseId)
	{
		string result = null;
		if(purchaseEventsConfig != null)
		{
			PurchaseEvent purchaseEvent = purchaseEventsConfig.GetPurchaseEvent(purchaseId);
			switch(purchaseEvent)
			{
			case PurchaseEvent.TIER1:
				result = currentAdjustConfig.eventTier1;
				break;
			case PurchaseEvent.TIER2:
				result = currentAdjustConfig.eventTier2;
				break;
			case PurchaseEvent.TIER3:
				result = currentAdjustConfig.eventTier3;
				break;
			case PurchaseEvent.TIER4:
				result = currentAdjustConfig.eventTier4;
				break;
			case PurchaseEvent.TIER10:
				result = currentAdjustConfig.eventTier10;
				break;
			}
		}
		return result;
	}
	#endregion
	
	#region PUBLIC METHODS ADJUST
	public void SendEventPurchase(string purchaseId)
	{
		if(purchaseId != null && purchaseId != string.Empty)
		{
			string purchaseEventId = GetPurchaseEventId(purchaseId);
			if(purchaseEventId != null)
			{
				Adjust.trackEvent(new AdjustEvent(purchaseEventId));
			}
		}
	}

	public void SendCrossPromotion()
	{
		// A null or empty token for this event turns the call into a no-op.
		if(currentAdjustConfig.eventCrossPromotion != null && currentAdjustConfig.eventCrossPromotion != string.Empty)
		{
			Adjust.trackEvent(new AdjustEvent(currentAdjustConfig.eventCrossPromotion));
		}
	}

	public void SendShowInterstitial()
	{
		if(currentAdjustConfig.eventShowInterstitial != null && currentAdjustConfig.eventShowInterstitial != string.Empty)
		{
			Adjust.trackEvent(new AdjustEvent(currentAdjustConfig.eventShowInterstitial));
		}
	}
	#endregion
}
