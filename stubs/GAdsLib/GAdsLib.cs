// Stand-in for the ads plug-in (GAdsLibManager, GAdsLibBinding): shows nothing, keeps the banner and interstitial state
// the calls set, and logs each call.
using UnityEngine;

public static class GAdsLibManager
{
	public enum AdSize
	{
		Android
	}

	public enum AdPosition
	{
		Bottom
	}

	public static bool BannerShown;
	public static bool InterstitialCached;
	public static int InterstitialsShown;

	public static void LoadAdsConfig(string url)
	{
		Debug.Log("[GAdsLib stand-in] LoadAdsConfig " + url);
	}

	public static void StartServingAds(AdPosition position, AdSize size, bool flag)
	{
		BannerShown = true;
		Debug.Log("[GAdsLib stand-in] StartServingAds " + position + " " + size + " " + flag);
	}

	public static void StopServingAds()
	{
		BannerShown = false;
		Debug.Log("[GAdsLib stand-in] StopServingAds");
	}

	public static void ShowInterstitial()
	{
		InterstitialsShown++;
		Debug.Log("[GAdsLib stand-in] ShowInterstitial");
	}

	public static void CacheInterstitial()
	{
		InterstitialCached = true;
		Debug.Log("[GAdsLib stand-in] CacheInterstitial");
	}

	public static void ShowCachedInterstitial()
	{
		if(InterstitialCached)
		{
			InterstitialCached = false;
			InterstitialsShown++;
			Debug.Log("[GAdsLib stand-in] ShowCachedInterstitial: shown");
		}
		else
		{
			Debug.Log("[GAdsLib stand-in] ShowCachedInterstitial: none cached");
		}
	}
}

public static class GAdsLibBinding
{
	public static void StopServingAds()
	{
		GAdsLibManager.StopServingAds();
	}
}
