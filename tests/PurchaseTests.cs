/*
 * Covers the locked garments and the store in the dress-up scene (level 5), the store restore at
 * each level start, and the promotion image. DressUp registers the payments and the store prefabs,
 * then builds level 5 through EngineHost.BuildScene with three padlocked garments. OpenStore taps
 * a padlock and returns the store pop-up. Purchases fail unless AllowNextPurchase comes first, and
 * IAP.StandIn.Own marks products as already owned for a restore. Tests check what
 * UIManager.HasBought reports, which garments Locked still lists, the texts of the info pop-up,
 * and the Adjust and GameAnalytics events.
 */
using System.Linq;
using com.adjust.sdk;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

/// <summary>The dress-up scene's locked garments (payments "1_mama_vestido_rosa" etc.) and the store pop-up.</summary>
public class PurchaseTests : ServiceTest
{
	const string Rosa = "com.elvetec.mynewbaby2.maternity.vestido_rosa";
	const string Verde = "com.elvetec.mynewbaby2.maternity.vestido_verde";
	const string Maternity = "com.elvetec.mynewbaby2.maternity.wardrobe";

	static string Info() { return PopUpText("popUpInfo"); }

	static string Text(string key) { return LocalizationManager.getInstance().GetText(key); }

	static string[] Locked()
	{
		// Names the parent garment of every LockedButton, sorted so comparisons do not depend on
		// scene order.
		return Object.FindObjectsOfType<LockedButton>().Select(l => l.transform.parent.name).OrderBy(n => n).ToArray();
	}

	static GameObject Lock(string item)
	{
		// The garment's first child is its "candado" padlock.
		return GameObject.Find(item).transform.GetChild(0).gameObject;
	}

	/// <summary>Scene 5 with three locked garments; its wardrobe lists as the scene sets them.</summary>
	static void DressUp()
	{
		Scene0.Analytics();
		LoadPayments();
		StorePrefabs();
		// The callback builds level 5's objects when LoadLevel(5) runs; the pregnant wardrobe
		// holds the two dresses, while the hat stays outside it.
		EngineHost.BuildScene = level =>
		{
			UIManager root = Make("UI Root", typeof(UIRoot), typeof(UIManager)).GetComponent<UIManager>();
			root.pregnantWardrobe.AddRange(new[] { Rosa, Verde });
			foreach (string garment in new[] { "1/mama_vestido_rosa", "1/mama_vestido_verde", "2/mama_sombrero_rojo" })
			{
				string[] names = garment.Split('/');
				// An existing group is reused, so both dresses share group "1".
				GameObject group = GameObject.Find(names[0]) ?? Child(root.gameObject, names[0]);
				GameObject item = Child(group, names[1], typeof(UI2DSprite));
				// The padlock stays inactive until it is under its garment, so PurchaseItem wakes
				// with its parent in place.
				GameObject padlock = new GameObject("candado");
				padlock.SetActive(false);
				padlock.AddComponent<BoxCollider>();
				padlock.AddComponent<UIAnchor>();
				padlock.AddComponent<PurchaseItem>();
				padlock.transform.SetParent(item.transform, false);
				padlock.SetActive(true);
			}
		};
		Application.LoadLevel(5);
		EngineHost.Frame();
	}

	/// <summary>The store pop-up prefab with the parts PopUpPurchase looks up, and the info pop-up.</summary>
	static void StorePrefabs()
	{
		TextPopUpPrefab("popUpInfo");

		GameObject pop = new GameObject("PopUpPurchase");
		EngineHost.RegisterPrefab("PopUpPurchase", pop);
		pop.tag = "popUpPurchase";
		GameObject panel = Child(pop, "popUp");
		Child(panel, "StoreText", typeof(UILabel));
		Child(panel, "restoreText", typeof(UILabel));
		PopUpPurchase store = pop.AddComponent<PopUpPurchase>();
		store.spinRestore = Child(panel, "spinRestore");
		// The three buttons share child names and return their spin objects through out.
		store.btnPurchaseIndividual = BuyButton(panel, "priceIndividual", out store.spinIndividual);
		store.btnPurchaseIndividual2 = BuyButton(panel, "priceIndividual", out store.spinIndividual2);
		store.btnPurchaseAll = BuyButton(panel, "priceAll", out store.spinPurchaseAll);
		Child(store.btnPurchaseAll, "imagenTextAll", typeof(UI2DSprite));
	}

	static GameObject BuyButton(GameObject panel, string price, out GameObject spin)
	{
		GameObject button = Child(panel, "btn", typeof(BoxCollider));
		Child(button, price, typeof(UILabel));
		Child(button, "descriptionTextIndividual", typeof(UILabel));
		Child(Child(button, "imagen_circular", typeof(UITexture)), "spin");
		spin = Child(button, "spin");
		return button;
	}

	static PopUpPurchase OpenStore(string item)
	{
		Lock(item).SendMessage("showStore");
		// One second lets the store pop-up be created.
		Run(1);
		PopUpPurchase store = Object.FindObjectOfType<PopUpPurchase>();
		Assert.NotNull(store);
		return store;
	}

	[Fact]
	public void TheStoreRefusesAnUnpaidPurchaseAndAPaidOneUnlocksItsItem()
	{
		DressUp();
		Assert.Equal(new[] { "mama_sombrero_rojo", "mama_vestido_rosa", "mama_vestido_verde" }, Locked());
		PopUpPurchase store = OpenStore("mama_vestido_rosa");

		// With no purchase allowed, buying fails: the failure text shows, nothing is bought, three
		// garments stay locked and no event is tracked.
		store.SendMessage("buyIndividualProduct");
		Run(1);
		Assert.Equal(Text("purcharse_failed"), Info());
		Assert.False(UIManager.HasBought(Rosa));
		Assert.Equal(3, Locked().Length);
		Assert.Empty(Adjust.TrackedEvents);
		GameObject.Find("popUpInfo").SendMessage("touchCancel");
		Run(1);

		IAP.StandIn.AllowNextPurchase();
		store.SendMessage("buyIndividualProduct");
		Run(1);
		Assert.Equal(Text("purcharse_done"), Info());
		Assert.True(UIManager.HasBought(Rosa));
		Assert.Equal(new[] { "mama_sombrero_rojo", "mama_vestido_verde" }, Locked());
		// UnityEngine.Object converts to false once destroyed, so this proves the store closed
		// after the purchase.
		Assert.False(store);
		Assert.Equal(new[] { "tier01" }, Adjust.TrackedEvents);
		Assert.Equal("IAP:OK:PRODUCTMENU:" + Rosa, GameAnalytics.DesignEvents.Last().eventName);
	}

	[Theory]
	[InlineData("buyIndividualProduct2", Maternity, new[] { "mama_sombrero_rojo" })]
	[InlineData("buyPurchaseAllProduct", AllApp, new string[0])]
	public void BuyingTheGroupOrEverythingUnlocksAllItCovers(string button, string product, string[] stillLocked)
	{
		DressUp();
		// The banner is shown first, so the last assert proves that only the all-app purchase
		// hides it.
		SingletonGameObject<ManagerAdvertisements>.Instance.checkAdsBanner(5);
		PopUpPurchase store = OpenStore("mama_vestido_rosa");
		IAP.StandIn.AllowNextPurchase();
		store.SendMessage(button);
		Run(1);
		Assert.True(UIManager.HasBought(product));
		Assert.Equal(stillLocked, Locked());
		Assert.Equal(product != AllApp, GAdsLibManager.BannerShown);
	}

	[Fact]
	public void RestoringUnlocksWhatTheStoreOwns()
	{
		DressUp();
		// Maternity is owned without a purchase, so only restorePurchases can unlock the dresses.
		IAP.StandIn.Own(Maternity);
		OpenStore("mama_sombrero_rojo").SendMessage("restorePurchases");
		Run(1);
		Assert.True(UIManager.HasBought(Maternity));
		Assert.Equal(new[] { "mama_sombrero_rojo" }, Locked());
	}

	[Theory]
	[InlineData(true, 1)]
	[InlineData(false, 0)]
	public void BuyingTheLastGarmentOfAWardrobeCompletesIt(bool otherOwned, int wardrobe)
	{
		// With Verde already owned, buying Rosa completes the wardrobe and its pref becomes 1;
		// otherwise the pref stays 0.
		if (otherOwned) PlayerPrefs.SetInt(Verde, 1);
		DressUp();
		PopUpPurchase store = OpenStore("mama_vestido_rosa");
		IAP.StandIn.AllowNextPurchase();
		store.SendMessage("buyIndividualProduct");
		Run(1);
		Assert.Equal(wardrobe, PlayerPrefs.GetInt(Maternity));
	}

	[Fact]
	public void WithoutInternetTheStoreSaysSoAndDoesNotOpen()
	{
		// NoServer is set before the scene, so the store's connection check fails when the padlock
		// is tapped.
		EngineHost.WwwBase = NoServer;
		DressUp();
		Lock("mama_vestido_rosa").SendMessage("showStore");
		Run(1);
		Assert.Null(Object.FindObjectOfType<PopUpPurchase>());
		Assert.Equal(Text("internet_disable"), Info());
	}

	[Fact]
	public void EachLevelStartRestoresTheStoreInventoryOnceAndAsksForTheProducts()
	{
		Scene0.Analytics();
		LoadPayments();
		IAP.StandIn.Own(Rosa);
		Visit(3);
		Run(1);
		Assert.True(UIManager.HasBought(Rosa));
		Assert.False(UIManager.HasBought(Verde));
		// Repeated starts must not throw, and the product list must follow bundlesID in order.
		Visit(3);
		Visit(3);
		Run(5);
		Assert.False(Logged("Exception"));
		Assert.Equal(SingletonGameObject<ManagerPayment>.Instance.bundlesID, UIManager.productsList.Select(p => p.productId));
		// One restore per inventory answer, one answer per start: each restore logs its two counts.
		Assert.Equal(2 * IAP.StandIn.Inits.Count, EngineHost.Log.Count(l => l.Contains("La Lista de Pagos Hecchos")));
	}

	[Fact]
	public void ThePromotionImageOffersItsPurchaseAndHidesOnceBought()
	{
		Scene0.Analytics();
		StorePrefabs();
		Make("UI Root", typeof(UIRoot), typeof(UIManager));
		GameObject fill = Make("fill");
		// The offer, the fill and the config object stay inactive until their references are set.
		GameObject offer = new GameObject("promotion");
		offer.SetActive(false);
		fill.SetActive(false);
		offer.AddComponent<UITexture>();
		offer.AddComponent<Animator>();
		offer.AddComponent<PurchaseProomotionImage>().fill = fill;
		GameObject config = new GameObject("PromotionImage");
		config.SetActive(false);
		ManagerJsonPromotionImage promotion = config.AddComponent<ManagerJsonPromotionImage>();
		promotion.button = offer;
		promotion.fill = fill;
		config.SetActive(true);
		// Three seconds let the promotion decide to show; both objects come on and an OFFER event
		// names AllApp.
		Run(3);
		Assert.True(offer.activeSelf && fill.activeSelf);
		Assert.Equal("Navigation:OFFER:" + AllApp, GameAnalytics.DesignEvents.Last().eventName);

		IAP.StandIn.AllowNextPurchase();
		// purchaseId buys AllApp, hides both objects and shows the done text.
		offer.SendMessage("purchaseId");
		Run(1);
		Assert.True(UIManager.HasBought(AllApp));
		Assert.False(offer.activeSelf || fill.activeSelf);
		Assert.Equal(Text("purcharse_done"), Info());
	}
}
