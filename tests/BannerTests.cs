/*
 * Tests the home banner: PurchaseBannerItemHome reads bannerconf.json and a country lookup, then
 * activates the banner or destroys it. Answers come from files under EngineHost.WwwBase. The
 * theory writes its own folder so each case sets enable, allCountries and the country, while the
 * offline test sets no base, so nothing answers.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class BannerTests : ScenePlayTest
{
	// The home banner: hidden in the scene until its configuration and the country allow it; a tap on it opens
	// the UI Root's banner link.
	static GameObject HomeBanner()
	{
		// The home scene's UIManager, the target of the banner's tap.
		UIManager home = Scene(typeof(UIManager), 1);
		GameObject banner = Inactive("banner");
		banner.AddComponent<UIButtonMessage>().target = home.gameObject;
		banner.GetComponent<UIButtonMessage>().functionName = "touchBannerMNB2";
		GameObject item = Inactive("PurchaseBannerItemHome");
		PurchaseBannerItemHome conf = item.AddComponent<PurchaseBannerItemHome>();
		conf.uiroot = home;
		conf.bannerGO = banner;
		item.SetActive(true);
		// Two seconds for both answers to arrive and be applied.
		Run(2);
		return banner;
	}

	[Fact]
	public void BannerShowsInAListedCountryAndOpensItsLink()
	{
		EngineHost.WwwBase = ServerFolder;
		GameObject banner = HomeBanner();
		Assert.True(banner.activeSelf);
		banner.GetComponent<UIButtonMessage>().Send();
		Assert.True(Logged("Application.OpenURL: market://details?id=com.example.promo.app1"));
	}

	[Theory]
	[InlineData("0", "1", "ES", false)]
	[InlineData("1", "1", "FR", true)]
	[InlineData("1", "0", "FR", false)]
	[InlineData("1", "0", null, false)]
	public void BannerNeedsItsSwitchOnAndAllCountriesOrAListedOne(string enable, string allCountries, string country, bool shown)
	{
		// enable must be "1". allCountries "1" then shows the banner anywhere, for instance FR,
		// while "0" needs a listed country (only ES is listed). With no country answer the banner
		// is removed.
		string server = Path.Combine(Application.persistentDataPath, "www");
		Directory.CreateDirectory(Path.Combine(server, "content.example", "config"));
		File.WriteAllText(Path.Combine(server, "content.example", "config", "bannerconf.json"),
			"{\"bannerConf\": {\"enable\": \"" + enable + "\", \"allCountries\": \"" + allCountries + "\", \"url\": \"market://x\"}, \"countriesConf\": {\"c1\": \"ES\"}}");
		if (country != null)
		{
			Directory.CreateDirectory(Path.Combine(server, "ipinfo.io"));
			File.WriteAllText(Path.Combine(server, "ipinfo.io", "json"), "{\"country\": \"" + country + "\"}");
		}
		EngineHost.WwwBase = server;
		GameObject banner = HomeBanner();
		Assert.Equal(shown, banner != null && banner.activeSelf);
		// A hidden banner is destroyed, not merely left inactive.
		Assert.Equal(shown, banner != null);
	}

	[Fact]
	public void OfflineTheBannerStaysHidden()
	{
		GameObject banner = HomeBanner();
		Run(10);
		Assert.True(banner == null);   // removed, as when its configuration turns it off
		Assert.False(Logged("Exception"));
	}
}
