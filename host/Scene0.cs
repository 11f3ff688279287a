using GameAnalyticsSDK;
using UnityEngine;

/// <summary>
/// The game's first scene (splash) as the engine would load it: its objects with the settings the scene holds.
/// </summary>
public static class Scene0
{
	public static void Build()
	{
		GameObject adjustPrefab = new GameObject("Adjust");
		EngineHost.RegisterPrefab("Adjust", adjustPrefab);
		AdjustManager adjust = adjustPrefab.AddComponent<AdjustManager>();
		adjust.androidConfig = Resources.Load<AdjustEventsConfig>("AdjustEventsConfig");
		adjust.purchaseEventsConfig = Resources.Load<AdjustPurchaseEventsConfig>("AdjustPurchaseEventsConfig");
		adjust.device = Device.ANDROID;

		GameObject gaPrefab = new GameObject("GameAnalytics");
		EngineHost.RegisterPrefab("GameAnalytics", gaPrefab);
		GAManager ga = gaPrefab.AddComponent<GAManager>();
		ga.config = Resources.Load<GAConfig>("GAConfig");
		ga.purchaseToolConfig = Resources.Load<GAPurchaseToolConfig>("GAPurchaseToolConfig");
		ga.cartTypeConfig = Resources.Load<GACartTypeConfig>("GACartTypeConfig");

		GameObject analytics = new GameObject("AnalyticsManager");
		analytics.SetActive(false);
		AnalyticsManager manager = analytics.AddComponent<AnalyticsManager>();
		manager.adjustPrefab = adjustPrefab;
		manager.gameAnalyticsPrefab = gaPrefab;
		manager.gaSettings = Resources.Load<Settings>("GameAnalyticsSettings");
		analytics.SetActive(true);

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

	/// <summary>The splash animation's end event, sent once its state has played out.</summary>
	public static void EndSplashWhenPlayed()
	{
		GameObject splash = GameObject.Find("Splash");
		if (splash == null) return;
		AnimatorStateInfo state = splash.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
		if (state.IsName("AnimateSplash") && state.normalizedTime >= 1f) splash.SendMessage("finishFadeOut");
	}
}
