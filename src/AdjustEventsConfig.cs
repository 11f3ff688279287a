/*
 * Per-platform asset holding the Adjust app token and the event tokens sent for purchase tiers,
 * cross promotion and interstitials.
 */
using System;
using UnityEngine;
using com.adjust.sdk;

[System.Serializable]
public class AdjustEventsConfig : ScriptableObject
{
	public string id;
	public string appToken;
	public string eventTier1;
	public string eventTier2;
	public string eventTier3;
	public string eventTier4;
	public string eventTier10;
	public string eventCrossPromotion;
	public string eventShowInterstitial;
}
