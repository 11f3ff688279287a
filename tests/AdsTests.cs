using UnityEngine;
using Xunit;

/// <summary>The server's ads config: one scene between interstitials, shown 1 s after the scene starts, 30 s apart
/// at least, none in the knitting scene (7).</summary>
public class AdsTests : ServiceTest
{
	static int Shown { get { return GAdsLibManager.InterstitialsShown; } }

	/// <summary>The first scene as the start builds it: its root reads the ads config and caches an interstitial.</summary>
	static void Boot()
	{
		Scene0.Build();
		EngineHost.Frame();
	}

	[Fact]
	public void AnInterstitialEveryOtherSceneAndNoneAfterTheAllAppPurchase()
	{
		Boot();
		Visit(1);
		Visit(3);
		Run(2);
		Assert.Equal(0, Shown);
		Visit(2);
		Run(2);
		Assert.Equal(1, Shown);
		Visit(3);
		Visit(2);
		Run(2);
		Assert.Equal(1, Shown);   // less than 30 s after the last one
		Run(30);
		Visit(3);
		Visit(2);
		Run(2);
		Assert.Equal(2, Shown);

		IAP.StandIn.Own(AllApp);   // restored at the next level's start
		Run(30);
		Visit(3);
		Visit(2);
		Run(2);
		Assert.Equal(2, Shown);
		Assert.True(UIManager.HasBought(AllApp));
	}

	[Theory]
	[InlineData(true, new[] { 1, 3, 7 }, 0)]   // the knitting scene neither shows one nor counts
	[InlineData(false, new[] { 1, 7 }, 1)]     // no config: every scene after home, none excluded
	public void TheServerConfigDecidesWhichScenesShowAnInterstitial(bool server, int[] levels, int shown)
	{
		if (!server) EngineHost.WwwBase = NoServer;
		Boot();
		ManagerAdvertisements ads = SingletonGameObject<ManagerAdvertisements>.Instance;
		foreach (int level in levels) ads.checkAdsIntersital(level);
		Run(2);
		Assert.Equal(shown, Shown);
	}

	[Fact]
	public void NoInterstitialAtHomeStillLetsTheLaterScenesShowThem()
	{
		string server = System.IO.Path.Combine(Application.persistentDataPath, "www"), config = System.IO.Path.Combine("ads-config.example", "config", "adsConfiguration_Android.json");
		System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.Combine(server, config)));
		System.IO.File.WriteAllText(System.IO.Path.Combine(server, config), System.IO.File.ReadAllText(System.IO.Path.Combine(ServerFolder, config))
			.Replace("\"interstitialInHome\": \"true\"", "\"interstitialInHome\": \"false\""));
		EngineHost.WwwBase = server;
		Boot();
		ManagerAdvertisements ads = SingletonGameObject<ManagerAdvertisements>.Instance;
		foreach (int level in new[] { 1, 3, 2 }) ads.checkAdsIntersital(level);
		Run(2);
		Assert.Equal(1, Shown);
	}

	[Theory]
	[InlineData(1, false, false)]   // home: never
	[InlineData(3, false, true)]
	[InlineData(3, true, false)]
	public void TheBannerShowsPastHomeUnlessTheAllAppPurchaseIsOwned(int level, bool allApp, bool shown)
	{
		if (allApp) PlayerPrefs.SetInt(AllApp, 1);
		Boot();
		SingletonGameObject<ManagerAdvertisements>.Instance.checkAdsBanner(3);
		SingletonGameObject<ManagerAdvertisements>.Instance.checkAdsBanner(level);
		Assert.Equal(shown, GAdsLibManager.BannerShown);
	}
}
