using GameAnalyticsSDK;
using UnityEngine;

/// <summary>
/// The game's first scene (splash) as the engine would load it: its objects with the settings the scene holds.
/// </summary>
public static class Scene0
{
	public static void Build()
	{
		Analytics();

		GameObject homeCollection = new GameObject("HomeCollectionManager");
		homeCollection.SetActive(false);
		homeCollection.AddComponent<HomeCollectionManager>().localConfig = Resources.Load<HomeCollectionConfigAsset>("HomeCollectionConfigAsset");
		homeCollection.SetActive(true);

		GameObject splash = new GameObject("Splash");
		splash.SetActive(false);
		splash.AddComponent<Animator>();
		Splash splashScript = splash.AddComponent<Splash>();

		GameObject root = new GameObject("UI Root");
		root.SetActive(false);
		root.AddComponent<UIRoot>();
		root.AddComponent<AudioSource>();
		splashScript.managerRoot = root.AddComponent<UIRootScene0>();
		splash.SetActive(true);
		root.SetActive(true);
	}

	/// <summary>The AnalyticsManager with its Adjust and GameAnalytics prefabs and their settings; a service not
	/// activated is removed by the manager itself.</summary>
	public static AnalyticsManager Analytics(bool adjust = true, bool ga = true)
	{
		GameObject adjustPrefab = new GameObject("Adjust");
		EngineHost.RegisterPrefab("Adjust", adjustPrefab);
		AdjustManager adjustManager = adjustPrefab.AddComponent<AdjustManager>();
		adjustManager.androidConfig = Resources.Load<AdjustEventsConfig>("AdjustEventsConfig");
		adjustManager.purchaseEventsConfig = Resources.Load<AdjustPurchaseEventsConfig>("AdjustPurchaseEventsConfig");
		adjustManager.device = Device.ANDROID;

		GameObject gaPrefab = new GameObject("GameAnalytics");
		EngineHost.RegisterPrefab("GameAnalytics", gaPrefab);
		GAManager gaManager = gaPrefab.AddComponent<GAManager>();
		gaManager.config = Resources.Load<GAConfig>("GAConfig");
		gaManager.purchaseToolConfig = Resources.Load<GAPurchaseToolConfig>("GAPurchaseToolConfig");
		gaManager.cartTypeConfig = Resources.Load<GACartTypeConfig>("GACartTypeConfig");

		GameObject go = new GameObject("AnalyticsManager");
		go.SetActive(false);
		AnalyticsManager analytics = go.AddComponent<AnalyticsManager>();
		analytics.adjustPrefab = adjustPrefab;
		analytics.gameAnalyticsPrefab = gaPrefab;
		analytics.gaSettings = Resources.Load<Settings>("GameAnalyticsSettings");
		analytics.activateAdjust = adjust;
		analytics.activateGA = ga;
		go.SetActive(true);
		return analytics;
	}

	/// <summary>The splash animation's end event, sent once its state has played out.</summary>
	public static void EndSplashWhenPlayed()
	{
		GameObject splash = GameObject.Find("Splash");
		if (splash == null) return;
		AnimatorStateInfo state = splash.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
		if (state.IsName("AnimateSplash") && state.normalizedTime >= 1f) splash.SendMessage("finishFadeOut");
	}
}
