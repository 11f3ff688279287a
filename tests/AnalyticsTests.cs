/*
 * Checks how AnalyticsManager forwards game events to Adjust and GameAnalytics, read back from
 * Adjust.StartedConfig, Adjust.TrackedEvents and GameAnalytics.DesignEvents. It also checks what
 * the older logger writes to EngineHost.Log. ServiceTest points every config download at
 * ServerFolder, so the tiers and item names come from configs read there. LoadPayments and Visit
 * replay the first scene's payment load and a level's start. Objects are made with Make and driven
 * by direct calls or messages.
 */
using System.Linq;
using com.adjust.sdk;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

public class AnalyticsTests : ServiceTest
{
	const string Penny = "com.elvetec.mynewbaby.mommy_rubia";

	/// <summary>
	/// Name of the newest design event. It assumes at least one has been sent.
	/// </summary>
	static string LastGA() { return GameAnalytics.DesignEvents.Last().eventName; }

	[Fact]
	public void APurchaseReachesAdjustWithItsTierAndGameAnalyticsWithItsItemAndCart()
	{
		// Saved before the manager starts, so the build it reports carries the "_B" suffix.
		PersistenceManager.SaveInt("AB_TYPE", (int)ABType.B);
		AnalyticsManager analytics = Scene0.Analytics();
		EngineHost.Frame();
		Assert.Equal("apptoken0001", Adjust.StartedConfig.appToken);
		Assert.Equal("1.0_B", GameAnalytics.Build);
		Assert.Equal("StartApp", LastGA());

		// With level 1 loaded, the cart field of the purchase event reads UNICORNMENU. Tests that
		// load no level get NONE.
		Application.LoadLevel(1);
		EngineHost.Frame();
		analytics.TrackPurchaseOk(Penny);
		Assert.Equal(new[] { "tier02" }, Adjust.TrackedEvents);
		Assert.Equal("IAP:OK:UNICORNMENU:Penny", LastGA());
	}

	[Theory]
	[InlineData(false, true)]
	[InlineData(true, false)]
	public void ADisabledServiceReceivesNothing(bool adjust, bool ga)
	{
		AnalyticsManager analytics = Scene0.Analytics(adjust, ga);
		EngineHost.Frame();   // its first frame: started, and the disabled service's object is gone
		// Startup already sent events such as StartApp, so only growth after this count is
		// checked.
		int gaBefore = GameAnalytics.DesignEvents.Count;
		analytics.TrackPurchaseOk(Penny);
		analytics.TrackShowInterstitial();
		analytics.TrackNavigation(AnalyticsNavigationType.STORE);
		// Three calls. A disabled service's list must stay empty, and an enabled one must receive
		// something.
		Assert.Equal(adjust, Adjust.TrackedEvents.Count > 0);
		Assert.Equal(ga, GameAnalytics.DesignEvents.Count > gaBefore);
	}

	[Theory]
	[InlineData("com.elvetec.mynewbaby2.maternity.vestido_rosa", "tier01", "com.elvetec.mynewbaby2.maternity.vestido_rosa")]
	[InlineData("com.example.unlisted", null, "com.example.unlisted")]
	public void APurchaseTakesItsTierAndItemFromTheConfigs(string purchase, string token, string item)
	{
		AnalyticsManager analytics = Scene0.Analytics();
		EngineHost.Frame();
		analytics.TrackPurchaseOk(purchase);
		Assert.Equal(token == null ? new string[0] : new[] { token }, Adjust.TrackedEvents);
		Assert.Equal("IAP:OK:NONE:" + item, LastGA());

		analytics.TrackPurchaseCancel(purchase);
		// A cancel never adds an Adjust event, so the count stays at what the purchase left.
		Assert.Equal(token == null ? 0 : 1, Adjust.TrackedEvents.Count);
		Assert.Equal("IAP:CANCEL:NONE:" + item, LastGA());
	}

	[Fact]
	public void ALevelStartEndsThePreviousZoneWithItsDuration()
	{
		Scene0.Analytics();
		Visit(1);
		// Five seconds in level 1, so the end event's duration must land in 5 to 5.2, leaving room
		// for frame time.
		Run(5);
		// With this mother selected, the start event of the next level names ALISON.
		UIManager.selectedMom = "Pelirroja";
		Visit(3);
		var end = GameAnalytics.DesignEvents.Single(e => e.eventName == "EndGame:Scene1Home:HOME:Duration");
		Assert.InRange(end.value.Value, 5f, 5.2f);
		Assert.Equal("StartGame:Scene3ActividadesPremama:ALISON", LastGA());
	}

	[Fact]
	public void ATimerEndsTheRunningOneBeforeTimingAnotherItem()
	{
		AnalyticsTimerItem named = Make("Music", typeof(AnalyticsTimerItem)).GetComponent<AnalyticsTimerItem>();
		AnalyticsTimerItem unnamed = Make("Scene", typeof(AnalyticsTimerItem)).GetComponent<AnalyticsTimerItem>();
		// A second initTimer on the same item ends the running timer first, and deactivating the
		// object ends the last one. The item's object name appears in each log line.
		named.initTimer("song1");
		named.initTimer("song2");
		named.gameObject.SetActive(false);
		unnamed.initTimer();
		unnamed.gameObject.SetActive(false);
		Assert.Equal(new[] { "init_timer_Music", "end_timer_Music", "init_timer_Music", "end_timer_Music", "init_timer_Scene" },
			EngineHost.Log.Where(l => l.Contains("_timer_")));
	}

	[Fact]
	public void TheExclusiveCheckerReportsOnlyAChangeOfItem()
	{
		GameObject vitamins = Make("Vitaminas", typeof(AnalyticsExcluyentChecker));
		GameObject pressure = Make("Tensiometro", typeof(AnalyticsExcluyentChecker));
		GameObject bottle = Make("Biberon", typeof(AnalyticsItemSelectable));
		// Checkers log only when the item differs from the last one checked, so the repeated
		// Vitaminas logs once. AnalyticsItemSelectable logs on every selection.
		foreach (GameObject item in new[] { vitamins, vitamins, pressure, vitamins, bottle, bottle })
			item.SendMessage("selectItem");
		Assert.Equal(new[] { "Vitaminas", "Tensiometro", "Vitaminas", "Biberon", "Biberon" }, OldLog());
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TheOldLogStopsWhenThePaymentsServerFails(bool serverUp)
	{
		// Even with no server the payments still hold the key, but the old log then writes
		// nothing.
		if (!serverUp) EngineHost.WwwBase = NoServer;
		LoadPayments();
		Assert.True(SingletonGameObject<ManagerPayment>.Instance.paymentsParsed.ContainsKey("1_mama_vestido_rosa"));
		Make("Biberon", typeof(AnalyticsItemSelectable)).SendMessage("selectItem");
		Assert.Equal(serverUp ? new[] { "Biberon" } : new string[0], OldLog());
	}

	/// <summary>
	/// Keeps only selection lines and returns the text between the marker and "_selected.", for
	/// instance the item name Biberon.
	/// </summary>
	static string[] OldLog()
	{
		const string mark = "FLURRY EVENT: ";
		return EngineHost.Log.Where(l => l.Contains(mark) && l.Contains("_selected."))
			.Select(l => l.Substring(l.IndexOf(mark) + mark.Length).Split("_selected.")[0]).ToArray();
	}
}

/// <summary>
/// The objects the scenes hold for the services (analytics manager, payments, a level's root), as the purchase,
/// ads and analytics tests need them. The config servers answer from the server stand-in unless a test says not.
/// </summary>
public abstract class ServiceTest : ScenePlayTest
{
	protected const string AllApp = "com.elvetec.mynewbaby.allappwithoutads";

	/// <summary>
	/// Each test starts with configs answered from ServerFolder. A test may set another base
	/// afterwards.
	/// </summary>
	protected ServiceTest() { EngineHost.WwwBase = ServerFolder; }

	/// <summary>The payments as the first scene reads them (its Splash plays once they are read).</summary>
	protected static void LoadPayments()
	{
		// The Splash must exist before the open-app event. The loop then waits up to 400 frames
		// for the payments to be parsed and gives up silently, so callers assert on the result.
		Make("Splash", typeof(Animator));
		AnalyticsManager_old.GetInstance().flurryEventOpenApp();
		for (int i = 0; i < 400 && SingletonGameObject<ManagerPayment>.Instance.paymentsParsed == null; i++) EngineHost.Frame();
	}

	/// <summary>Loads a level whose root starts it as every scene's root does (UIManager.startedScene).</summary>
	protected static void Visit(int level)
	{
		// The level's content is built inactive and activated last, so every component wakes with
		// the timer, the scene root and the tagged mother already present.
		EngineHost.BuildScene = l =>
		{
			GameObject root = new GameObject("UI Root");
			root.SetActive(false);
			root.AddComponent<UIRoot>();
			root.AddComponent<AnalyticsTimerItem>().timeLimits = new int[0];
			root.AddComponent<UIRootScene3>();
			Make("Madre").tag = "Madre";
			root.SetActive(true);
		};
		Application.LoadLevel(level);
		// Two frames: one for the level load, one for the root's start.
		EngineHost.Frames(2);
	}
}
