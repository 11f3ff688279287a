/*
 * Boots the game from scene 0 and checks what the start leaves behind: the home level loaded, an
 * A/B group saved, Adjust and GameAnalytics started, and payments parsed. The second test runs
 * three boots in a row to show where payments come from. Without WwwBase pointed at ServerFolder
 * it is the list in Resources. With ServerFolder it is the server's list, which is also kept. With
 * NoServer it is that kept copy.
 */
using com.adjust.sdk;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	// Scene 0 as the start builds it, run until the splash has handed over to the home level and the payments are read.
	static void BootToHome()
	{
		Scene0.Build();
		// Stops after 600 frames so a boot that never reaches level 1 ends instead of hanging. The
		// loop waits for the manager and also for its parsed dictionary, because the payments
		// arrive after the level change.
		for (int i = 0; i < 600 && (Application.loadedLevel != 1 || Payments == null || Payments.paymentsParsed == null); i++)
		{
			EngineHost.Frame();
			Scene0.EndSplashWhenPlayed();
		}
	}

	static ManagerPayment Payments { get { return Object.FindObjectOfType<ManagerPayment>(); } }

	[Fact]
	public void BootDrawsTheGroupStartsAnalyticsAndReachesHome()
	{
		EngineHost.WwwBase = ServerFolder;
		BootToHome();

		Assert.Equal(1, Application.loadedLevel);
		Assert.True(PlayerPrefs.HasKey("AB_TYPE"));
		Assert.Equal("apptoken0001", Adjust.StartedConfig.appToken);
		// The GameAnalytics build string must end with "_" and the group just drawn, so events can
		// be told apart by A/B group.
		Assert.EndsWith("_" + ABTestManager.GetABType(), GameAnalytics.Build);
		Assert.Single(GameAnalytics.DesignEvents, e => e.eventName == "StartApp");
		Assert.True(Logged("Correct Remote File!"));
		Assert.True(Payments.paymentsParsed.ContainsKey("BtnShop3"));
		Assert.NotNull(Object.FindObjectOfType<AnalyticsManager>());
	}

	[Fact]
	public void PaymentsComeFromTheServerThenItsSavedCopyThenResources()
	{
		BootToHome();
		Assert.False(Payments.paymentsParsed.ContainsKey("BtnShop3"));
		Assert.True(Payments.paymentsParsed.ContainsKey("BtnShop1"));

		EngineHost.WwwBase = ServerFolder;
		Restart();
		BootToHome();
		Assert.True(Payments.paymentsParsed.ContainsKey("BtnShop3"));

		EngineHost.WwwBase = NoServer;
		Restart();
		BootToHome();
		Assert.True(Logged("Fail Whale!"));
		Assert.True(Payments.paymentsParsed.ContainsKey("BtnShop3"));
	}
}
