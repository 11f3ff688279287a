/*
 * Tests the home scene (level 1), where tapping a mother either opens the pop menu or, for a
 * locked mother, opens the store. Each test builds the scene with ScenePlayTest.Scene, registers
 * the prefabs the UI Root instantiates, and fires a mother by calling Send on her UIButtonMessage,
 * which delivers SelectMom to the UI Root. Results are read from UIManager's static selectedMom,
 * the root's menuPopActivo flag and objects found by tag. Time-dependent steps advance the engine
 * with Run.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Xunit;

public class HomeTests : ScenePlayTest
{
	// A mother button on the home scene: it sends SelectMom to the UI Root with itself; "nombre" is her name plate.
	static GameObject Mother(string name, float nameScale = 1f)
	{
		// The target is looked up by name, so Scene must already have made the UI Root; otherwise
		// Find returns null and SelectMom goes nowhere.
		GameObject mom = Make(name, typeof(UIButtonMessage));
		mom.GetComponent<UIButtonMessage>().target = GameObject.Find("UI Root");
		mom.GetComponent<UIButtonMessage>().functionName = "SelectMom";
		GameObject plate = Part(mom, "nombre", typeof(Animation));
		// A scale below 1 leaves the plate smaller than full size, and the timing test passes 0.5
		// so the plate must still grow when tapped.
		plate.transform.localScale = Vector3.one * nameScale;
		return mom;
	}

	[Fact]
	public void PickingAFreeMotherOpensThePopMenu()
	{
		UIManager home = Scene(typeof(UIRootScene1), 1);
		MenuPrefab();
		// The asserts follow Send with no frame in between, so the selection and the menu must
		// happen within the call.
		Mother("Pelirroja").GetComponent<UIButtonMessage>().Send();
		Assert.Equal("Pelirroja", UIManager.selectedMom);
		Assert.True(home.menuPopActivo);
		Assert.NotNull(GameObject.FindWithTag("popUpPrincipal"));
	}

	[Fact]
	public void PickingALockedMotherOpensTheStoreForHer()
	{
		Scene(typeof(UIRootScene1), 1);
		MenuPrefab();
		PurchasePopUpPrefab();
		ManagerPayment payments = SingletonGameObject<ManagerPayment>.Instance; // as scene 0 left them
		// The payments JSON from Resources is parsed into a dictionary of dictionaries, and
		// savePaymentsParsed must then run so paymentsParsed holds the "Rubia_nombre" entry read
		// below.
		payments.payments = JsonMapper.ToObject<Dictionary<string, Dictionary<string, string>>>(Resources.Load<TextAsset>("FilePayments/paymentsA").text);
		payments.savePaymentsParsed();
		GameObject mom = Mother("Rubia");
		// The LockedButton under the name plate is what marks this mother as locked.
		Part(mom.transform.FindChild("nombre").gameObject, "purcharse", typeof(LockedButton));
		mom.GetComponent<UIButtonMessage>().Send();
		// One second gives the store pop-up time to be created.
		Run(1);
		PopUpPurchase store = UnityEngine.Object.FindObjectOfType<PopUpPurchase>();
		// The store's first individual button shows the bundle id of the payment keyed by the
		// mother's name joined to her plate's name.
		Assert.Equal(payments.paymentsParsed["Rubia_nombre"].bundleId, store.transform.FindChild("one/descriptionTextIndividual").GetComponent<UILabel>().text);
		// A locked mother is never selected, and no pop menu is made for her.
		Assert.Null(UIManager.selectedMom);
		Assert.Null(GameObject.FindWithTag("popUpPrincipal"));
	}

	[Fact]
	public void AGrowingNamePlateFinishesBeforeTheMenuOpensAndIgnoresASecondTap()
	{
		Scene(typeof(UIRootScene1), 1);
		MenuPrefab();
		UIButtonMessage mom = Mother("Negra", 0.5f).GetComponent<UIButtonMessage>();
		mom.Send();
		// The second tap lands while the plate is still growing, so it must be ignored; the Single
		// assert below proves only one menu was made.
		mom.Send();
		// At 0.4 s the plate has not finished and nothing is selected; by 0.6 s it has and the
		// selection is applied.
		Run(0.4f);
		Assert.Null(UIManager.selectedMom);
		Run(0.2f);
		Assert.Equal("Negra", UIManager.selectedMom);
		Assert.Single(GameObject.FindGameObjectsWithTag("popUpPrincipal"));
	}

	[Theory]
	[InlineData("Negra", false)]
	[InlineData("Pelirroja", true)]
	public void OnlyAnotherMotherBringsTheBalloonsBack(string previous, bool balloonsStayOff)
	{
		Scene(typeof(UIRootScene1), 1);
		MenuPrefab();
		// With Negra picked before, choosing Pelirroja switches mothers and NoMoreBalloon turns
		// false; choosing Pelirroja again keeps it true.
		UIManager.selectedMom = previous;
		Singleton.GetInstance().NoMoreBalloon = true;
		Mother("Pelirroja").GetComponent<UIButtonMessage>().Send();
		Assert.Equal(balloonsStayOff, Singleton.GetInstance().NoMoreBalloon);
	}

	[Fact]
	public void TheBabysSexIsDrawnAtEachStartOfHome()
	{
		UIManager home = Scene(typeof(UIRootScene1), 1);
		// The set is seeded with the current value, and the loop stops as soon as both true and
		// false have been seen, capping at 64 restarts.
		HashSet<bool> seen = new HashSet<bool> { UIManager.isNina };
		for (int i = 0; i < 64 && seen.Count < 2; i++)
		{
			home.startedScene();
			seen.Add(home.isSexNina());
		}
		Assert.Equal(2, seen.Count);
	}

	// The store pop-up: one button per item offered (price, description, image), one for the whole game.
	static void PurchasePopUpPrefab()
	{
		GameObject prefab = new GameObject("PopUpPurchase");
		// Registering under "PopUpPurchase" means that whenever the game instantiates that name,
		// it gets this object.
		EngineHost.RegisterPrefab("PopUpPurchase", prefab);
		PopUpPurchase store = prefab.AddComponent<PopUpPurchase>();
		GameObject popUp = Part(prefab, "popUp");
		Part(popUp, "StoreText", typeof(UILabel));
		Part(popUp, "restoreText", typeof(UILabel));
		// Both individual buttons carry the same child names, and the locked-mother test reads
		// "one/descriptionTextIndividual" from the first.
		store.btnPurchaseIndividual = Part(prefab, "one", typeof(BoxCollider));
		store.btnPurchaseIndividual2 = Part(prefab, "two", typeof(BoxCollider));
		foreach (GameObject b in new[] { store.btnPurchaseIndividual, store.btnPurchaseIndividual2 })
		{
			Part(b, "priceIndividual", typeof(UILabel));
			Part(b, "descriptionTextIndividual", typeof(UILabel));
			Part(Part(b, "imagen_circular", typeof(UITexture)), "spin");
		}
		store.btnPurchaseAll = Part(prefab, "all", typeof(BoxCollider));
		Part(store.btnPurchaseAll, "priceAll", typeof(UILabel));
		Part(store.btnPurchaseAll, "imagenTextAll", typeof(UI2DSprite));
	}
}
