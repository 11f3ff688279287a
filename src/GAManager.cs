using System;
using System.Collections.Generic;
using UnityEngine;
using GameAnalyticsSDK;

/// <summary>
/// AnalyticsManager's GameAnalytics service, on its own prefab. Every event is a design event whose id is the event name
/// from the config asset followed by its values, joined with ':' (empty values are left out).
/// </summary>
public class GAManager : MonoBehaviour 
{
	public GAConfig config;
	public GAPurchaseToolConfig purchaseToolConfig;
	public GACartTypeConfig cartTypeConfig;

	private bool gameAnalyticsStarted;

	private bool zoneStarted;
	private string zoneSceneId;
	private AnalyticsCharacterType zoneCharacter;
	private float zoneStartTime;

	#region PRIVATE METHODS GA
	/// <summary>
	/// Starts GameAnalytics on the first event, with the settings of the AnalyticsManager that holds this prefab, so their
	/// build versions already carry the A/B suffix.
	/// </summary>
	private void StartGameAnalytics()
	{
		if(!gameAnalyticsStarted)
		{
			Settings settings = null;
			AnalyticsManager analyticsManager = transform.parent != null ? transform.parent.GetComponent<AnalyticsManager>() : null;
			if(analyticsManager != null)
			{
				settings = analyticsManager.gaSettings;
			}
			GameAnalytics.Initialize(settings);
			gameAnalyticsStarted = true;
		}
	}

	private string EventId(params string[] parts)
	{
		List<string> validParts = new List<string>();
		foreach(string part in parts)
		{
			if(!string.IsNullOrEmpty(part))
			{
				validParts.Add(part);
			}
		}
		return string.Join(":", validParts.ToArray());
	}

	private void SendEvent(string eventId)
	{
		StartGameAnalytics();
		GameAnalytics.NewDesignEvent(eventId);
	}

	private void SendEvent(string eventId, float value)
	{
		StartGameAnalytics();
		GameAnalytics.NewDesignEvent(eventId, value);
	}
	#endregion

	#region PUBLIC METHODS GA
	public void SendStartApp()
	{
		SendEvent(EventId(config.eventNameStartApp));
	}

	/// <summary>
	/// The item is the purchase's itemId in the tool config (the purchase id when not listed); the cart type is the scene's.
	/// </summary>
	public void SendPurchase(string purchaseId, string sceneId, GAPurchaseResultType result)
	{
		string itemId = purchaseId;
		if(purchaseToolConfig != null && !string.IsNullOrEmpty(purchaseId))
		{
			GAPurchaseConfig purchaseConfig = purchaseToolConfig.GetPurchaseConfig(purchaseId);
			if(purchaseConfig != null)
			{
				itemId = purchaseConfig.itemId;
			}
		}

		GACartType cartType = GACartType.NONE;
		if(cartTypeConfig != null && sceneId != null)
		{
			cartType = cartTypeConfig.GetConfig(sceneId);
		}

		SendEvent(EventId(config.eventNameIAP, result.ToString(), cartType.ToString(), itemId));
	}

	/// <summary>
	/// Ends the zone in play, if any, with its duration in seconds, then starts the new one.
	/// </summary>
	public void ManageStartZone(string sceneId, AnalyticsCharacterType character)
	{
		float now = Time.realtimeSinceStartup;
		if(zoneStarted)
		{
			SendEvent(EventId(config.eventNameEndGame, zoneSceneId, zoneCharacter.ToString(), config.eventParamNameDuration), now - zoneStartTime);
		}

		zoneStarted = true;
		zoneSceneId = sceneId;
		zoneCharacter = character;
		zoneStartTime = now;
		SendEvent(EventId(config.eventNameStartGame, sceneId, character.ToString()));
	}

	public void SendNavigation(AnalyticsNavigationType screen, string param)
	{
		SendEvent(EventId(config.eventNameNavigation, screen.ToString(), param));
	}

	public void SendNavigationSpecialPopUp(AnalyticsNavigationType screen, AnalyticsSpecialPopUpAction action, string appId)
	{
		SendEvent(EventId(config.eventNameNavigation, screen.ToString(), action.ToString(), appId));
	}

	public void SendHomeCollectionAppCheck(string appId, bool installed)
	{
		SendEvent(EventId(config.eventNameHomeCollectionAppCheck, appId, installed ? "INSTALLED" : "NOT_INSTALLED"));
	}
	#endregion
}
