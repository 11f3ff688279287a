/*
 * Sets up playable scenes for tests and checks how scenes link together. ScenePlayTest.Scene loads
 * a level and builds the objects its UI Root's code looks up. Objects that need fields set before
 * they wake are made inactive, filled and then activated, so their Awake sees everything. The
 * other helpers make prefab parts, the pop menu and the text pop-ups, and press menu buttons.
 * NavigationTests then drives arrows, menu buttons, Escape and the home button, and checks
 * Application.loadedLevel together with Singleton's isPrev and prevScene.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The scene a test plays: its level loaded, the objects its UI Root's code looks up, the root awake.</summary>
public abstract class ScenePlayTest : GameTest
{
	protected static UIManager Scene(Type rootType, int level)
	{
		if (UnityEngine.Object.FindObjectOfType<AnalyticsManager>() == null) // not past scene 0 yet: its kept analytics object and UI Root's Awake
		{
			GameObject service = new GameObject("service");
			EngineHost.RegisterPrefab("service", service);
			// Made inactive so both prefab fields are set before the component's Awake runs on
			// SetActive(true).
			GameObject am = Inactive("AnalyticsManager");
			AnalyticsManager a = am.AddComponent<AnalyticsManager>();
			a.adjustPrefab = a.gameAnalyticsPrefab = service;
			am.SetActive(true);
			Make("UI Root", typeof(UIManager));
		}
		Application.LoadLevel(level);
		// The frame lets the level load finish before the scene's objects are made, so they belong
		// to the new level.
		EngineHost.Frame();
		if (level == 1)
		{
			// Home (level 1) also needs a HomeCollectionManager with its config asset from
			// Resources, set before it wakes.
			GameObject hc = Inactive("HomeCollectionManager");
			hc.AddComponent<HomeCollectionManager>().localConfig = Resources.Load<HomeCollectionConfigAsset>("HomeCollectionConfigAsset");
			hc.SetActive(true);
		}
		Make("Madre", typeof(UIAnchor)).tag = "Madre";
		Make("foto").tag = "panel_foto";
		// The root stays inactive until every field its type reads is set; it is activated once
		// everything is in place.
		GameObject root = Inactive("UI Root");
		root.AddComponent<UIRoot>();
		root.AddComponent<AnalyticsTimerItem>().timeLimits = new int[0];
		UIManager ui = (UIManager)root.AddComponent(rootType);
		// "hidden tools" is never activated, so the managers added to it exist as references but
		// never wake.
		GameObject hidden = Inactive("hidden tools");
		UIRootScene2 s2 = ui as UIRootScene2;
		if (s2 != null)
		{
			Child(root, "Bkg");
			s2.herramientas = Make("herramientas", typeof(UIScrollView));
			s2.slides = Slides();
			s2.nextFlecha = Make("flecha", typeof(Animation));
			s2.flechaDer = Make("flechaDer", typeof(BoxCollider));
			s2.flechaIzq = Make("flechaIzq", typeof(BoxCollider));
			s2.tensiometro_Valvula = Make("valvula", typeof(BoxCollider));
			s2.managerVitaminas = hidden.AddComponent<ManagerVitaminas>();
			s2.managerTensiometro = hidden.AddComponent<ManagerTensiometro>();
			s2.managerEcografo = hidden.AddComponent<ManagerEcografo>();
		}
		// The knitting scene (level 7) needs a ManagerOvillo with a garment whose "base" child
		// carries a UITexture.
		UIRootScene3b s7 = ui as UIRootScene3b;
		if (s7 != null)
		{
			s7.managerOvillo = hidden.AddComponent<ManagerOvillo>();
			s7.managerOvillo.prenda = Make("prenda");
			Child(s7.managerOvillo.prenda, "base", typeof(UITexture));
		}
		root.SetActive(true);
		EngineHost.Frame();
		return ui;
	}

	/// <summary>The scene's page marks ("slides"), one per page; the scene opens on page 1.</summary>
	protected static GameObject Slides()
	{
		GameObject slides = Make("slides", typeof(ManagerSlides));
		Child(slides, "slide1");
		Child(slides, "slide2").SetActive(false);
		return slides;
	}

	protected static bool[] MarksShown(GameObject slides)
	{
		// Reads only the first two children, matching the two marks Slides makes.
		return new[] { slides.transform.GetChild(0).gameObject.activeSelf, slides.transform.GetChild(1).gameObject.activeSelf };
	}

	protected static GameObject Inactive(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	/// <summary>A part of a prefab or object: parented first, so that a prefab's parts are not woken.</summary>
	protected static GameObject Part(GameObject parent, string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		// Passing false keeps the part's local transform at its defaults under the parent.
		go.transform.SetParent(parent.transform, false);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	/// <summary>A pop-up prefab with its popUp/text label, as popUpHome and popUpInfo are.</summary>
	protected static void TextPopUpPrefab(string path)
	{
		GameObject prefab = new GameObject(path);
		EngineHost.RegisterPrefab(path, prefab);
		prefab.AddComponent<PopUpHome>();
		Part(Part(prefab, "popUp"), "text", typeof(UILabel));
	}

	protected static string PopUpText(string name)
	{
		GameObject pop = GameObject.Find(name);
		// Returns null when no object of that name exists; otherwise returns the popUp/text label.
		return pop == null ? null : pop.transform.FindChild("popUp/text").GetComponent<UILabel>().text;
	}

	/// <summary>The home pop menu: its buttons send goToScene to the UI Root through TargetMenuPop.</summary>
	protected static void MenuPrefab()
	{
		GameObject prefab = new GameObject("MenuPop");
		// The prefab is registered as "MenuPop_Android" but named MenuPop; tests find it by its
		// tag.
		EngineHost.RegisterPrefab("MenuPop_Android", prefab);
		prefab.tag = "popUpPrincipal";
		prefab.AddComponent<PopUpPrincipal>();
		GameObject popUp = Part(Part(prefab, "pop"), "popUp", typeof(Animator));
		foreach (string name in new[] { "cuidados", "actividades", "bebes1", "bebes2", "bebes3", "vestir", "final" })
			Part(popUp, name, typeof(UIButtonMessage), typeof(TargetMenuPop)).GetComponent<UIButtonMessage>().functionName = "goToScene";
	}

	protected static void PressMenu(string button)
	{
		GameObject.Find(button).GetComponent<UIButtonMessage>().Send();
		// One frame lets a level load started by the press finish.
		EngineHost.Frame();
	}
}

public class NavigationTests : ScenePlayTest
{
	[Fact]
	public void ArrowsLoadTheNextAndThePreviousScene()
	{
		// From 3, next loads 4 with isPrev false and prevScene 3; previous loads 2 with isPrev
		// true.
		Scene(typeof(UIRootScene3), 3).SendMessage("goNextScene");
		EngineHost.Frame();
		Assert.Equal(4, Application.loadedLevel);
		Assert.False(Singleton.GetInstance().isPrev);
		Assert.Equal(3, Singleton.GetInstance().prevScene);

		Scene(typeof(UIRootScene3), 3).SendMessage("goPrevScene");
		EngineHost.Frame();
		Assert.Equal(2, Application.loadedLevel);
		Assert.True(Singleton.GetInstance().isPrev);
		// Back from the activities, the medical care opens on its second page.
		UIRootScene2 scene2 = (UIRootScene2)Scene(typeof(UIRootScene2), 2);
		// Two seconds give scene 2 time to turn to its second page, which sits at x −1500.
		Run(2);
		Assert.Equal(-1500f, scene2.herramientas.transform.localPosition.x);
	}

	[Theory]
	[InlineData(1, "bebes2", 4, false, true)]
	[InlineData(5, "final", 6, false, true)]
	[InlineData(6, "vestir", 5, true, true)]
	[InlineData(5, "actividades", 3, true, false)]
	public void PopMenuButtonLoadsItsSceneAndKeepsTheMotherOnlyBetweenDressUpAndFinal(int from, string button, int level, bool back, bool motherKept)
	{
		Scene(typeof(UIManager), from);
		// Kept across loads, so the mother survives only if the scene code leaves her in place.
		UnityEngine.Object.DontDestroyOnLoad(GameObject.FindWithTag("Madre"));
		MenuPrefab();
		GameObject.Find("UI Root").GetComponent<UIManager>().showPopMenu();
		PressMenu(button);
		Assert.Equal(level, Application.loadedLevel);
		Assert.Equal(back, Singleton.GetInstance().isPrev);
		Assert.Equal(from, Singleton.GetInstance().prevScene);
		Assert.Equal(motherKept, GameObject.FindWithTag("Madre") != null);
	}

	[Fact]
	public void PopMenuButtonOfTheCurrentSceneClosesTheMenu()
	{
		UIManager ui = Scene(typeof(UIRootScene3), 3);
		MenuPrefab();
		ui.showPopMenu();
		// The button for the current scene loads nothing; it clears menuPopActivo, and 1.1 s later
		// the pop menu is gone.
		PressMenu("actividades");
		Assert.Equal(3, Application.loadedLevel);
		Assert.False(ui.menuPopActivo);
		Run(1.1f);
		Assert.Null(GameObject.FindWithTag("popUpPrincipal"));
	}

	[Fact]
	public void Scene2TurnsItsPageBeforeLoadingTheNextScene()
	{
		UIRootScene2 ui = (UIRootScene2)Scene(typeof(UIRootScene2), 2);
		// The first next in scene 2 only turns the page: x goes to −1500, the marks swap, and the
		// level stays 2.
		ui.goNextScene();
		Run(2);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(-1500f, ui.herramientas.transform.localPosition.x);
		Assert.Equal(new[] { false, true }, MarksShown(ui.slides));
		// No "no receiver" log shows that the page-turn messages found their handlers.
		Assert.False(Logged("no receiver"));
		ui.goPrevScene();
		Run(2);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(0f, ui.herramientas.transform.localPosition.x);
		// From page 1, two nexts in a row turn the page and then load scene 3.
		ui.goNextScene();
		ui.goNextScene();
		EngineHost.Frame();
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void KnittingOpensFromTheActivitiesAndReturnsToThem()
	{
		Scene(typeof(UIRootScene3), 3).SendMessage("touchOvillo");
		EngineHost.Frame();
		// touchOvillo loads the level named Scene3bActividadesPremama, which the next line plays
		// as level 7.
		Assert.Equal("Scene3bActividadesPremama", Application.loadedLevelName);
		Scene(typeof(UIRootScene3b), 7).exitSceneOvillo();
		EngineHost.Frame();
		Assert.Equal(3, Application.loadedLevel);
		Assert.True(Singleton.GetInstance().isPrev);
		Assert.Equal(7, Singleton.GetInstance().prevScene);
	}

	[Theory]
	[InlineData(typeof(UIRootScene1), 1)]
	[InlineData(typeof(UIRootScene2), 2)]
	[InlineData(typeof(UIRootScene3), 3)]
	[InlineData(typeof(UIRootScene6), 6)]
	[InlineData(typeof(UIRootScene3b), 7)]
	public void EscapeGoesHomeAndQuitsFromHome(Type root, int level)
	{
		Scene(root, level);
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.Frame();
		Assert.Equal(1, Application.loadedLevel);
		// Escape loads home from every scene, and only on home does it also request quitting.
		Assert.Equal(level == 1, EngineHost.QuitRequested);
	}

	[Fact]
	public void MoreAppsOpensTheCollectionAndItsButtonReturnsHome()
	{
		Scene(typeof(UIRootScene1), 1);
		Make("moreApps", typeof(MoreAppsButton)).SendMessage("gotoHomeCollection");
		EngineHost.Frame();
		// The more-apps button loads level 8, and the collection's home button loads level 1
		// again.
		Assert.Equal(8, Application.loadedLevel);
		Make("home", typeof(MainButtonHomeCollection)).SendMessage("goToHome");
		EngineHost.Frame();
		Assert.Equal(1, Application.loadedLevel);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void HomeButtonAsksBeforeGoingHome(bool confirm)
	{
		TextPopUpPrefab("popUpHome");
		Scene(typeof(UIRootScene3), 3).SendMessage("touchHome");
		Assert.Equal("Do you want to go back home?", PopUpText("popUpHome"));
		Run(1);
		GameObject.Find("popUpHome").SendMessage(confirm ? "touchConfirm" : "touchCancel");
		// Confirming loads home; cancelling stays in scene 3. Either way the pop-up is destroyed.
		Run(1);
		Assert.Equal(confirm ? 1 : 3, Application.loadedLevel);
		Assert.Null(GameObject.Find("popUpHome"));
	}
}
