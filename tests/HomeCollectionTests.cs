/*
 * Tests the home-collection cross-promotion. HomeCollectionManager picks a config for the A/B
 * group, loading it from the server, from its kept copy, or not at all. From that config it builds
 * the button list, the in-game promo button and the special pop-up, skipping installed apps.
 * Manager builds the analytics objects and the manager, then runs one frame. Serve publishes an
 * edited copy of the server folder under persistentDataPath and points WwwBase at it, so config
 * variants can be tried. Reports are checked as GameAnalytics design events counted from just
 * before the action.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using com.CYNORIX.GameManagerFramework.Base;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

public class HomeCollectionTests : GameTest
{
	/// <summary>
	/// Prefix of every promoted app id. Schemes strips it so the asserts can compare short names
	/// such as app1.
	/// </summary>
	const string App = "com.example.promo.";

	[Fact]
	public void HomeCollectionShowsTheAppsNotInstalledAndOpensTheirStorePage()
	{
		PlayerPrefs.SetInt("AB_TYPE", 0);
		// app2 gets a promotion image, so the overlay can be seen on for app2 and off for app3.
		Serve(s => s.Replace("promo.app2\", \"promotionImage\": \"\"", "promo.app2\", \"promotionImage\": \"app2.png\""));
		string img = Path.Combine(EngineHost.WwwBase, "promo.example", "img");
		Directory.CreateDirectory(Path.Combine(img, "English"));
		File.Copy(Path.Combine(img, "app2.png"), Path.Combine(img, "English", "app2.png"));
		// app1 is installed, so the screen shows only app2 and app3.
		EngineHost.InstalledApps.Add(App + "app1");
		Manager(Template());
		GameObject grid = Make("Grid");
		GameObject screen = new GameObject("HomeCollection");
		screen.AddComponent<HomeCollection>().prefabParentTransform = grid.transform;
		// 0.3 s lets the config and the four-pixel-wide images load into the template instance.
		Run(0.3f);

		ConfigureHomeCollectionPrefab shown = grid.GetComponentInChildren<ConfigureHomeCollectionPrefab>();
		Assert.Equal(new[] { App + "app2", App + "app3" }, shown.buttons.Select(b => b.scheme));
		Assert.All(shown.buttons, b => Assert.True(b.imageDowloaded && !b.spin.activeSelf && b.buttonImage.sprite.texture.width == 4));
		Assert.True(shown.buttons[0].promotionImage.enabled && shown.buttons[0].promotionImage.sprite != null);
		Assert.False(shown.buttons[1].promotionImage.enabled);

		shown.buttons[0].ButtonPushed();
		Assert.True(Logged("Application.OpenURL: market://details?id=" + App + "app2"));
		// goToHome's level change shows only after one frame.
		Make("Back", typeof(MainButtonHomeCollection)).GetComponent<MainButtonHomeCollection>().goToHome();
		EngineHost.Frame();
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void ConfigComesFromTheServerThenFromItsSavedCopyWhenTheServerFails()
	{
		PlayerPrefs.SetInt("AB_TYPE", 0);
		// Without WwwBase pointed at a server, 11 s of trying leaves no buttons and images version
		// "0".
		HomeCollectionManager m = Manager();
		Run(11f);
		Assert.Empty(m.GetFinalButtons());
		Assert.Equal("0", m.GetImagesVersion());

		Restart();
		EngineHost.WwwBase = ServerFolder;
		// A successful load keeps homeCollectionConfig.json in persistentDataPath. That copy is
		// what the third start falls back to when NoServer fails.
		m = Manager();
		Assert.Equal("app1,app2", Schemes(m.GetFinalButtons()));
		Assert.Equal("2", m.GetImagesVersion());
		Assert.True(File.Exists(Path.Combine(EngineHost.PersistentDataPath, "homeCollectionConfig.json")));

		Restart();
		EngineHost.WwwBase = NoServer;
		m = Manager();
		Run(11f);
		Assert.Equal("app1,app2", Schemes(m.GetFinalButtons()));
		Assert.Equal("2", m.GetImagesVersion());
	}

	/// <summary>
	/// Groups 0 and 1 have configs of their own. Group 7 has none and falls back to
	/// defaultConfigId, Android_A.
	/// </summary>
	[Theory]
	[InlineData(0, "Android_A", IngamePromoButtonPosition.HOME)]
	[InlineData(1, "Android_B", IngamePromoButtonPosition.ACTIVITY)]
	[InlineData(7, "Android_A", IngamePromoButtonPosition.HOME)]
	public void ConfigFollowsTheAbGroupElseTheDefault(int group, string id, IngamePromoButtonPosition position)
	{
		PlayerPrefs.SetInt("AB_TYPE", group);
		EngineHost.WwwBase = ServerFolder;
		HomeCollectionManager m = Manager();
		Assert.Equal(id, m.currentConfig.id);
		Assert.Equal(position, m.GetIngamePromoButton().position);
	}

	[Fact]
	public void AnUnknownGroupWithNoDefaultConfigGetsNone()
	{
		PlayerPrefs.SetInt("AB_TYPE", 7);
		// With defaultConfigId emptied, an unknown group gets no config at all.
		Serve(s => s.Replace("\"defaultConfigId\": \"Android_A\"", "\"defaultConfigId\": \"\""));
		Assert.Null(Manager().currentConfig);
	}

	/// <summary>
	/// Installed apps are skipped, and when too few are left the list is filled up with installed
	/// ones. With app1 and app2 installed the list is app3, then app1. With all three installed it
	/// is app1, app2. The in-game button is app1 in every row.
	/// </summary>
	[Theory]
	[InlineData("", "app1,app2", "app1")]
	[InlineData("app1,app2", "app3,app1", "app1")]
	[InlineData("app1,app2,app3", "app1,app2", "app1")]
	public void InstalledAppsAreSkippedThenUsedToFillUp(string installed, string buttons, string ingame)
	{
		PlayerPrefs.SetInt("AB_TYPE", 0);
		EngineHost.WwwBase = ServerFolder;
		foreach (string a in installed.Split(',', StringSplitOptions.RemoveEmptyEntries)) EngineHost.InstalledApps.Add(App + a);
		// Events are counted from here so only those sent by this manager are checked. Each
		// install check reports HomeCollectionAppCheck:<scheme>:INSTALLED or NOT_INSTALLED.
		int sent = GameAnalytics.DesignEvents.Count;
		HomeCollectionManager m = Manager();
		Assert.Equal(buttons, Schemes(m.GetFinalButtons()));
		Assert.Equal(App + ingame, m.GetIngamePromoButton().scheme);
		Assert.Contains("HomeCollectionAppCheck:" + App + "app1:" + (installed.Contains("app1") ? "" : "NOT_") + "INSTALLED",
			GameAnalytics.DesignEvents.Skip(sent).Select(e => e.eventName));
	}

	[Theory]
	[InlineData(SystemLanguage.English, true, "app3,app2", "app3")]
	[InlineData(SystemLanguage.Spanish, true, "app1,app2", "app1")]
	[InlineData(SystemLanguage.English, false, "app1,app2", "app1")]
	public void SoftLaunchIsForItsLanguageInItsTimeZones(SystemLanguage language, bool zoneListed, string buttons, string ingame)
	{
		EngineHost.Language = language;
		PlayerPrefs.SetInt("AB_TYPE", 0);
		// The machine's own time zone id makes the zone really match, while Nowhere/Zone never
		// does.
		string zone = zoneListed ? TimeZoneInfo.Local.Id : "Nowhere/Zone";
		// The soft-launch block is spliced into Android_A. Its in-game list is app1, then app3
		// marked special, and in soft launch the expected in-game button is app3. Spanish or an
		// unlisted zone keeps Android_A's normal app1,app2.
		string soft = "\"softLaunchLanguage\": \"English\", \"softLaunchTimezones\": [\"" + zone + "\"], "
			+ "\"softLaunchTemplate\": \"HomeCollection2_MULTI\", \"softLaunchNumberOfButtons\": 2, "
			+ "\"softLaunchButtons\": [" + Entry("app3") + ", " + Entry("app2") + "], \"softLaunchSpecialPromoPopUps\": [], "
			+ "\"softLaunchIngamePromoButtons\": [" + Entry("app1") + ", " + Entry("app3").Replace("}", ", \"special\": true}") + "], ";
		Serve(s => s.Replace("{\"id\": \"Android_A\", ", "{\"id\": \"Android_A\", " + soft));
		HomeCollectionManager m = Manager();
		Assert.Equal(buttons, Schemes(m.GetFinalButtons()));
		Assert.Equal(App + ingame, m.GetIngamePromoButton().scheme);
	}

	/// <summary>
	/// At level 1 the promo button destroys itself. At level 2, group 0 shows app1 at the HOME
	/// position and group 1 shows app3 at ACTIVITY.
	/// </summary>
	[Theory]
	[InlineData(2, false, 0)]
	[InlineData(2, true, 1)]
	[InlineData(1, false, 0)]
	public void IngamePromoButtonShowsInActivitiesAtItsPositionAndOpensTheAppElseItsPopUp(int level, bool installed, int group)
	{
		PlayerPrefs.SetInt("AB_TYPE", group);
		string app = App + (group == 0 ? "app1" : "app3");
		EngineHost.WwwBase = ServerFolder;
		if (installed) foreach (string a in new[] { "app1", "app2", "app3" }) EngineHost.InstalledApps.Add(App + a);
		Manager();
		Application.LoadLevel(level);
		EngineHost.Frame();
		GameObject popUp = new GameObject("PromoPopUp");
		popUp.SetActive(false);
		ConfigIngamePromoPopup popup = popUp.AddComponent<ConfigIngamePromoPopup>();
		popup.animator = popUp.AddComponent<Animator>();
		popup.popupButton = Child(popUp, "Button", typeof(PopupPromoButton), typeof(UITexture)).GetComponent<PopupPromoButton>();
		popup.popupButton.buttonImage = popup.popupButton.GetComponent<UITexture>();
		// The button needs a RectTransform and a parent anchor, whose anchoredPosition is set from
		// the configured position.
		GameObject go = new GameObject("PromoButton", typeof(RectTransform));
		go.SetActive(false);
		ConfigIngamePromoButton button = go.AddComponent<ConfigIngamePromoButton>();
		button.parentRect = new GameObject("PromoAnchor", typeof(RectTransform)).GetComponent<RectTransform>();
		go.AddComponent<Animator>();
		button.buttonImage = go.AddComponent<UITexture>();
		button.popup = popup;
		go.SetActive(true);
		Run(0.2f);
		// Unity's == treats a destroyed object as null, so this tells whether the button removed
		// itself.
		Assert.Equal(level != 1, go != null);
		if (go == null) return;
		Assert.True(button.buttonImage.mainTexture != null && go.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Show"));
		Assert.Equal(group == 0 ? new Vector2(-10, -215) : new Vector2(88, -205), button.parentRect.anchoredPosition); // HOME, ACTIVITY

		int sent = GameAnalytics.DesignEvents.Count;
		// An installed app is started directly and sends no event. Otherwise the pop-up opens,
		// Navigation:BTN:<scheme> is sent, and the pop-up's own button opens the store page.
		button.ButtonPushed();
		Assert.Equal(installed, Logged("startActivity " + app));
		Assert.Equal(!installed, popUp.activeSelf);
		Assert.Equal(installed ? new string[0] : new[] { "Navigation:BTN:" + app }, GameAnalytics.DesignEvents.Skip(sent).Select(e => e.eventName));
		if (installed) return;
		popup.popupButton.ButtonPushed();
		Assert.True(Logged("Application.OpenURL: market://details?id=" + app));
	}

	[Fact]
	public void SpecialPromoPopUpLoadsOnceShowsItsAppAndReportsViewClickAndIgnore()
	{
		PlayerPrefs.SetInt("AB_TYPE", 0);
		EngineHost.WwwBase = ServerFolder;
		HomeCollectionManager m = Manager();
		GameObject go = new GameObject("SpecialPromo");
		go.SetActive(false);
		ConfigSpecialPromoPopUp popUp = go.AddComponent<ConfigSpecialPromoPopUp>();
		popUp.animator = go.AddComponent<Animator>();
		popUp.popupButton = Child(go, "Button", typeof(SpecialPromoButton), typeof(UITexture)).GetComponent<SpecialPromoButton>();
		popUp.popupButton.buttonImage = popUp.popupButton.GetComponent<UITexture>();
		int sent = GameAnalytics.DesignEvents.Count;
		// A local server that answers the image only after several frames; UIRootScene1 asks on each frame till then.
		TcpListener server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		// Port 0 lets the system pick a free port, and WwwBase then sends the image request to
		// this listener.
		EngineHost.WwwBase = "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port;
		// LoadPopUp is called on five frames before the listener answers. The later Pending check
		// shows only one download connection was made.
		for (int frame = 0; frame < 5; frame++) { popUp.LoadPopUp(); EngineHost.Frame(); }
		byte[] image = File.ReadAllBytes(Path.Combine(ServerFolder, "promo.example", "img", "app3.png"));
		// AcceptTcpClient blocks until the download connects.
		using (TcpClient client = server.AcceptTcpClient())
		{
			NetworkStream stream = client.GetStream();
			// Reads request lines up to the blank line that ends the HTTP headers, then writes a
			// minimal 200 response carrying the PNG bytes.
			for (StreamReader request = new StreamReader(stream); !string.IsNullOrEmpty(request.ReadLine());) { }
			stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + image.Length + "\r\nConnection: close\r\n\r\n"));
			stream.Write(image);
		}
		// Waits up to 200 frames, 5 ms apart, for the download to finish.
		for (int frame = 0; frame < 200 && !m.IsSpecialPopUpLoaded(); frame++) { Thread.Sleep(5); EngineHost.Frame(); }
		Run(0.1f);
		Assert.False(server.Pending());
		server.Stop();
		Assert.True(go.activeSelf && m.IsSpecialPopUpLoaded() && popUp.popupButton.buttonImage.mainTexture != null);
		Assert.True(popUp.animator.GetCurrentAnimatorStateInfo(0).IsName("Show"));

		popUp.popupButton.ButtonPushed();
		Assert.True(Logged("Application.OpenURL: market://details?id=" + App + "app3"));
		popUp.HidePopUp();
		Assert.True(popUp.animator.GetCurrentAnimatorStateInfo(0).IsName("Hide"));
		// VIEW is sent on show, CLICK on the button and IGNORE on hide, in that order and nothing
		// else.
		Assert.Equal(new[] { "VIEW", "CLICK", "IGNORE" }.Select(a => "Navigation:CrossPopUp:" + a + ":" + App + "app3"),
			GameAnalytics.DesignEvents.Skip(sent).Select(e => e.eventName));
	}

	[Fact]
	public void ImagesAreKeptByUrlAndVersionAndAMissingOneFails()
	{
		EngineHost.WwwBase = ServerFolder;
		Texture2DLoaderManager loader = SingletonGameObjectCYNORIX<Texture2DLoaderManager>.Instance;
		List<(bool error, Texture2D texture)> got = new List<(bool, Texture2D)>();
		string url = "http://promo.example/img/app1.png";
		// The first request calls back on the next frame, not at once. The same url and version is
		// then answered at once with the same texture. Version 2 and a missing file both wait for
		// a frame. Version 2 gives a new texture, and the missing file reports (true, null).
		loader.GetTexture(url, "1", (e, t) => got.Add((e, t)));
		Assert.Empty(got);
		EngineHost.Frame();
		Assert.False(got[0].error);
		Assert.Equal(4, got[0].texture.width);

		loader.GetTexture(url, "1", (e, t) => got.Add((e, t)));
		Assert.Same(got[0].texture, got[1].texture);
		loader.GetTexture(url, "2", (e, t) => got.Add((e, t)));
		loader.GetTexture("http://promo.example/img/none.png", "2", (e, t) => got.Add((e, t)));
		Assert.Equal(2, got.Count);
		EngineHost.Frame();
		Assert.NotSame(got[0].texture, got[2].texture);
		Assert.Equal((true, (Texture2D)null), got[3]);
	}

	// The scene's analytics (AnalyticsManager with a GameAnalytics service), then the manager with its config asset.
	static HomeCollectionManager Manager(GameObject template = null)
	{
		GameObject ga = new GameObject("GameAnalytics");
		EngineHost.RegisterPrefab("Tests/GameAnalytics", ga);
		ga.AddComponent<GAManager>().config = Resources.Load<GAConfig>("GAConfig");
		GameObject am = new GameObject("AnalyticsManager");
		// AnalyticsManager stays inactive until both prefabs are set. Each prefab is also
		// registered with EngineHost under a Tests/ path.
		am.SetActive(false);
		AnalyticsManager analytics = am.AddComponent<AnalyticsManager>();
		analytics.gameAnalyticsPrefab = ga;
		analytics.adjustPrefab = new GameObject("Adjust");
		EngineHost.RegisterPrefab("Tests/Adjust", analytics.adjustPrefab);
		am.SetActive(true);

		HomeCollectionManager m = new GameObject("HomeCollectionManager").AddComponent<HomeCollectionManager>();
		m.localConfig = Resources.Load<HomeCollectionConfigAsset>("HomeCollectionConfigAsset");
		if (template != null) m.Buttons2Prefabs.Add(template);
		// One frame lets the manager start; with a local folder as WwwBase that is enough to load.
		// The NoServer cases add their own 11 s runs.
		EngineHost.Frame();
		return m;
	}

	// The two-button template prefab: a RectTransform root whose configurer holds two buttons, each with its image,
	// promotion overlay (off) and spinner.
	static GameObject Template()
	{
		GameObject t = new GameObject("HomeCollection2_MULTI", typeof(RectTransform));
		// Registered under HomeCollection2_MULTI, the template name the soft-launch config asks
		// for.
		EngineHost.RegisterPrefab("Tests/HomeCollection2_MULTI", t);
		ConfigureHomeCollectionPrefab configure = t.AddComponent<ConfigureHomeCollectionPrefab>();
		for (int i = 0; i < 2; i++)
		{
			GameObject b = new GameObject("Button" + i);
			b.transform.SetParent(t.transform, false);
			HomeCollectionButton button = b.AddComponent<HomeCollectionButton>();
			button.buttonImage = b.AddComponent<UnityEngine.UI.Image>();
			GameObject promo = new GameObject("Promo");
			promo.transform.SetParent(b.transform, false);
			button.promotionImage = promo.AddComponent<UnityEngine.UI.Image>();
			button.promotionImage.enabled = false;
			button.spin = new GameObject("Spin");
			button.spin.transform.SetParent(b.transform, false);
			configure.buttons.Add(button);
		}
		return t;
	}

	// Serves a copy of the server stand-in's promo.example site with its home-collection config edited.
	static void Serve(Func<string, string> edit)
	{
		string site = Path.Combine(ServerFolder, "promo.example"), www = Path.Combine(EngineHost.PersistentDataPath, "www");
		foreach (string f in Directory.GetFiles(site, "*", SearchOption.AllDirectories))
		{
			// Keeps each file's path relative to the site, so the copy is laid out like
			// ServerFolder.
			string to = Path.Combine(www, "promo.example", Path.GetRelativePath(site, f));
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(f, to);
		}
		// Only this copy is edited; ServerFolder itself is left as it was.
		string config = Path.Combine(www, "promo.example", "HomeCollection", "MNB", "homeCollectionConfig.json");
		File.WriteAllText(config, edit(File.ReadAllText(config)));
		EngineHost.WwwBase = www;
	}

	static string Entry(string app)
	{
		// One button entry whose image, pop-up image, store url and scheme are all built from the
		// app's short name, with an empty promotionImage.
		return "{\"image\": \"" + app + ".png\", \"popUpImage\": \"" + app + ".png\", \"url\": \"market://details?id=" + App + app
			+ "\", \"scheme\": \"" + App + app + "\", \"promotionImage\": \"\"}";
	}

	static string Schemes(IEnumerable<HCConfigButton> buttons)
	{
		// Strips App from each scheme and joins the rest with commas, for example app1,app2.
		return string.Join(",", buttons.Select(b => b.scheme.Replace(App, "")));
	}
}
