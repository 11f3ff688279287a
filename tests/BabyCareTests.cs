/*
 * Plays scene 4's decoration and baby care through message handlers on hand-built objects, then
 * checks animator parameters and states, colliders, sprite alpha and where draggables end up.
 * Scene4 loads level 4 and sets the static state earlier scenes leave. It builds the baby with its
 * nappy, then the UI Root with its menus, activating the root last so components wake with their
 * references set. Tool, Zone and Prefab make draggables at a fixed home under menuCuidados, drop
 * zones that start hidden and off, and prefabs the code under test instantiates by path. Next
 * presses the right arrow, and Run advances time for timed behaviour.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// Baby care in scene 4 (decoration, pages, nappy, bath, bottle, pacifier, cream, talc, toys, dirt, balloons).
public class BabyCareTests : ScenePlayTest
{
	UIRootScene4 root;
	GameObject slides, globos, nino, panal;
	ManagerPanal mPanal;
	Animator baby;

	/// <summary>
	/// A button whose UIButtonMessage calls fn on target when Send is called, as a tap would.
	/// </summary>
	static GameObject Btn(string name, GameObject target, string fn)
	{
		GameObject b = Make(name, typeof(BoxCollider), typeof(UI2DSprite), typeof(ActivatePressed), typeof(UIButtonMessage));
		b.GetComponent<UIButtonMessage>().target = target;
		b.GetComponent<UIButtonMessage>().functionName = fn;
		return b;
	}

	/// <summary>
	/// Registers the object under its path and names it by the last segment, so "Prefabs/pipi"
	/// gives "pipi". Instances then show up as "pipi(Clone)".
	/// </summary>
	static GameObject Prefab(string path, params Type[] components)
	{
		GameObject p = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
		EngineHost.RegisterPrefab(path, p);
		foreach (Type t in components) p.AddComponent(t);
		return p;
	}

	void Baby()
	{
		GameObject bebe = Make("bebe");
		bebe.tag = "bebe";
		// The tagged child whose Animator every test reads as the baby.
		nino = Child(bebe, "nino_negro", typeof(Animator));
		nino.tag = "nino_negro";
		baby = nino.GetComponent<Animator>();
	}

	// Scene 4 as its file holds it: the UI Root with its menus and zones, the baby with its nappy, the balloons.
	void Scene4(bool balloonsSeen, int pendingPage = -1)
	{
		Application.LoadLevel(4);
		EngineHost.Frame();
		// Decides whether the balloon intro plays on entry.
		Singleton.GetInstance().NoMoreBalloon = balloonsSeen;
		UIManager.inAppIDAll = "all"; // left by the home scene's UIManager
		// A private static, set through reflection. -1 means no page was asked for, and the scene
		// then opens on dress-up.
		typeof(UIManager).GetField("nextScrollPageInBabyCare", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, pendingPage);
		AnalyticsOff();
		slides = Slides();
		globos = Make("globos");
		Prefab("Prefabs/pipi").tag = "pipi";
		Baby();
		panal = Child(nino, "panal_bebe", typeof(Animator), typeof(BoxCollider));
		panal.tag = "panal";
		Child(panal, "panal", typeof(UI2DSprite));
		mPanal = panal.AddComponent<ManagerPanal>();
		mPanal.cacaSprite = Child(panal, "caca", typeof(UI2DSprite)).GetComponent<UI2DSprite>();
		nino.AddComponent<ManagerBebe>().mPanal = mPanal;
		baby.SetBool("isDressUp", true); // the controller's default: the scene opens on dress-up

		// The root stays inactive until all its fields are filled, so its Awake and Start see
		// complete menus.
		GameObject ui = new GameObject("UI Root");
		ui.SetActive(false);
		ui.AddComponent<UIRoot>();
		ui.AddComponent<AnalyticsTimerItem>();
		root = ui.AddComponent<UIRootScene4>();
		root.menuLateral = Make("menuLateral");
		GameObject clip = Child(root.menuLateral, "Panel_Clipping", typeof(UIScrollView));
		// All five panels start inactive. The cradle panel must appear once the scene starts,
		// unless the balloon intro is still running.
		foreach (string p in new[] { "cunas", "sabanas", "suelos", "moviles", "juguetes" }) Child(clip, p).SetActive(false);
		root.menuDecoracion = Make("menuDecoracion", typeof(UIAnchor));
		root.menuCuidados = Make("menuCuidados", typeof(UIAnchor));
		root.bathZone = Make("ZonaBano");
		root.bathZone.SetActive(false);
		root.roomZone = Make("ZonaHabitacion");
		root.herramientas = Make("herramientas", typeof(UIScrollView), typeof(UIPanel));
		// Two care pages. The tests expect the strip at x 0 for page 1 and -1500 for page 2.
		root.herramientas.GetComponent<UIScrollView>().pages = 2;
		root.juguetes = new GameObject[0];
		root.flechaDer = Btn("flechaDer", ui, "btnNextPressed");
		root.flechaIzq = Btn("flechaIzq", ui, "btnPrevPressed");
		GameObject menu = new GameObject("menuInferior");
		menu.SetActive(false);
		root.menuOne = menu.AddComponent<MenuOneSelected>();
		root.menuOne.buttons = Array.ConvertAll(new[] { "btn_cunas", "btn_sabanas", "btn_suelos", "btn_moviles", "btn_juguetes" },
			n => Btn(n, ui, "touchMenuInferior"));
		root.btn_cunas = root.menuOne.buttons[0];
		menu.SetActive(true);
		ui.SetActive(true);
		EngineHost.Frame();
	}

	void Next() { root.flechaDer.GetComponent<UIButtonMessage>().Send(); }

	// An item of the care menu at home under its menu, with the physics parts the draggables take; set before Awake.
	GameObject Tool(string name, Action<GameObject> set, params Type[] scripts)
	{
		GameObject t = Child(root.menuCuidados, name, typeof(BoxCollider), typeof(Rigidbody), typeof(UI2DSprite), typeof(AudioSource));
		t.transform.localPosition = new Vector3(50, 60, 0);
		t.SetActive(false);
		foreach (Type s in scripts) t.AddComponent(s);
		if (set != null) set(t);
		t.SetActive(true);
		EngineHost.Frame();
		return t;
	}

	static GameObject Zone(string tag, params Type[] scripts)
	{
		// Zones start transparent with their collider off. A tool's OnDragStart is expected to
		// switch them on.
		GameObject z = Make(tag + "_zona", typeof(UI2DSprite), typeof(BoxCollider));
		z.tag = tag;
		z.GetComponent<BoxCollider>().enabled = false;
		z.GetComponent<UI2DSprite>().alpha = 0;
		foreach (Type t in scripts) z.AddComponent(t);
		return z;
	}

	static bool On(GameObject g) { return g.GetComponent<BoxCollider>().enabled; }
	static bool Seen(GameObject g) { return g.GetComponent<UI2DSprite>().enabled; }
	static float A(GameObject g) { return g.GetComponent<UI2DSprite>().alpha; }
	static bool Is(Animator a, string state) { return a.GetCurrentAnimatorStateInfo(0).IsName(state); }
	static Collision Hit(GameObject g) { return new Collision(g.GetComponent<BoxCollider>()); }
	/// <summary>
	/// Back under menuCuidados at the exact place Tool gave it.
	/// </summary>
	static bool Home(GameObject g) { return g.transform.parent.name == "menuCuidados" && g.transform.localPosition == new Vector3(50, 60, 0); }

	[Fact]
	public void WetBabyGetsAFreshNappy()
	{
		Scene4(true);
		Next(); // dress-up -> care, page 1
		Assert.Equal(1, root.obtainCurrentSubScene());
		nino.SendMessage("addPipi"); // the baby's animation event
		Assert.NotNull(GameObject.FindWithTag("pipi"));
		// The draggable gets the nappy manager before it wakes.
		GameObject nappy = Tool("1_panal", t => t.GetComponent<MenuItemDraggable>().panal = mPanal, typeof(MenuItemDraggable), typeof(PanalCollider));
		nappy.SendMessage("OnDragStart");
		// Starting the drag opens the nappy, shows the poo at full alpha and lifts the item to the
		// UI Root.
		Assert.True(mPanal.isPanalOpen);
		Assert.Equal(1f, mPanal.cacaSprite.alpha);
		Assert.Same(root.transform, nappy.transform.parent);
		nappy.SendMessage("OnCollisionEnter", Hit(panal));
		nappy.SendMessage("OnDragEnd");
		// The pee object is destroyed at the frame's end, hence the frame before the null check.
		EngineHost.Frame();
		Assert.Null(GameObject.FindWithTag("pipi"));
		Assert.Equal(ManagerPanal.statusPanalBebe.Clean, mPanal.actualStatus);
		Assert.False(baby.GetBool("bebeMeado"));
		Assert.True(Is(panal.GetComponent<Animator>(), "Cambiar"));
		Assert.True(Home(nappy));
		// The returned nappy stays hidden for about a second, then shows again.
		Assert.False(Seen(nappy));
		Run(1.1f);
		Assert.True(Seen(nappy));
		Assert.False(Logged("Exception"));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void Balloons_IntroPlaysOnTheFirstVisitOnly(bool seen)
	{
		Scene4(seen);
		EngineHost.Frame();
		// On a repeat visit the balloons are gone at once and the arrows are live. On the first
		// visit both wait: the arrows work after 6.1 s, and the balloons go after 4 s more,
		// setting NoMoreBalloon.
		Assert.Equal(seen, globos == null);
		Assert.Equal(seen, On(root.flechaDer));
		Assert.Equal(seen, GameObject.Find("Panel_Clipping/cunas") != null);
		Run(6.1f);
		Assert.True(On(root.flechaDer) && On(root.flechaIzq));
		Assert.NotNull(GameObject.Find("Panel_Clipping/cunas"));
		Assert.Equal(seen, globos == null);
		Run(4);
		Assert.True(globos == null && Singleton.GetInstance().NoMoreBalloon);
	}

	[Fact]
	public void Decoration_EachButtonSwapsTheSidePanelInDressUpOnly()
	{
		Scene4(true);
		GameObject[] b = root.menuOne.buttons;
		// In dress-up, the floors button swaps the panel, disables its own collider, enables the
		// others and becomes the selected index.
		b[2].GetComponent<UIButtonMessage>().Send(); // floors
		Run(1.1f);
		Assert.Null(GameObject.Find("Panel_Clipping/cunas"));
		Assert.NotNull(GameObject.Find("Panel_Clipping/suelos"));
		Assert.True(On(b[0]) && !On(b[2]));
		Assert.Equal(2, root.menuOne.indexSelected);
		// Outside dress-up, a press leaves the panel and the selection as they were.
		root.isFirtSubscene = false;
		b[1].GetComponent<UIButtonMessage>().Send();
		Run(1.1f);
		Assert.NotNull(GameObject.Find("Panel_Clipping/suelos"));
		Assert.Equal(2, root.menuOne.indexSelected);
	}

	[Fact]
	public void Decoration_MobileTakesItsPrefabsColliderAndStaysInItsBand()
	{
		Scene4(true);
		// The holder takes the 300x200x1 collider of the chosen prefab.
		Prefab("Prefabs/movil_estrellas", typeof(Animation)).AddComponent<BoxCollider>().size = new Vector3(300, 200, 1);
		GameObject holder = Make("movil", typeof(AudioSource), typeof(ManagerMovil));
		holder.GetComponent<ManagerMovil>().clipsRandom = "Sounds/movil";
		EngineHost.Frame();
		holder.SendMessage("setMovil", new GameObject("movil_estrellas"));
		Assert.Equal(new Vector3(300, 200, 1), holder.GetComponent<BoxCollider>().size);
		Assert.True(holder.GetComponentInChildren<Animation>().isPlaying);
		holder.SendMessage("OnDragStart");
		Assert.True(baby.GetBool("bebeSonrie"));
		holder.SendMessage("OnDrag", new Vector2(900, -500));
		// A drag of (900, -500) leaves the holder at (725, 950), kept inside its band.
		Assert.Equal(new Vector3(725, 950, 0), holder.transform.localPosition);
		holder.SendMessage("OnDragEnd");
		Assert.False(baby.GetBool("bebeSonrie"));

		Prefab("Prefabs/movil_nubes", typeof(Animation), typeof(BoxCollider));
		holder.SendMessage("setMovil", new GameObject("movil_nubes"));   // the old one goes at the frame's end
		Assert.True(holder.transform.FindChild("movil_nubes(Clone)").GetComponent<Animation>().isPlaying);
	}

	[Theory]
	[InlineData(-150, 2)]
	[InlineData(-50, 1)]
	public void Pages_SwipePastTheThresholdTurnsToTheBath(float dx, int page)
	{
		Scene4(true);
		Next();
		Run(5); // the care menu's scroll hint comes and goes
		Assert.Equal(0, root.herramientas.transform.localPosition.x);
		GameObject item = Child(root.herramientas, "item");
		item.SetActive(false);
		// The scroll view is set while the item is inactive, before it wakes.
		item.AddComponent<UIScrollDragPageable>().scrollView = root.herramientas.GetComponent<UIScrollView>();
		item.SetActive(true);
		EngineHost.Frame();
		item.SendMessage("OnDragStart");
		item.SendMessage("OnDrag", new Vector2(dx, 0));
		item.SendMessage("OnDragEnd");
		Run(1.5f);
		Assert.Equal(page, root.currentScrollPage);
		// Only the current page's mark is shown.
		Assert.Equal(new[] { page == 1, page == 2 }, MarksShown(slides));
		Assert.Equal(-1500 * (page - 1), root.herramientas.transform.localPosition.x, 1);
		Assert.Equal(page == 2, root.bathZone.activeSelf);
		Assert.Equal(page == 1, root.roomZone.activeSelf);
	}

	[Fact]
	public void Pages_ArrowsWalkDressUpThenBothCarePagesThenLeave()
	{
		Scene4(true);
		Next();
		Assert.False(baby.GetBool("isDressUp"));
		Assert.Equal(1, root.obtainCurrentSubScene());
		nino.SendMessage("addPipi");
		// The nappy is opened on page 1. Turning the page must close it (Cerrar) without logging a
		// missing-receiver message.
		panal.SendMessage("OnTap");
		Next();
		Run(1.5f);
		Assert.Equal(2, root.obtainCurrentSubScene());
		Assert.False(mPanal.isPanalOpen);
		Assert.True(Is(panal.GetComponent<Animator>(), "Cerrar"));
		Assert.Equal(new[] { false, true }, MarksShown(slides));
		Assert.False(Logged("no receiver"));
		Assert.True(root.bathZone.activeSelf && !root.roomZone.activeSelf);
		Next();
		EngineHost.Frame();
		// From the bath page the right arrow leaves for level 5.
		Assert.Equal(5, Application.loadedLevel);
	}

	[Theory]
	[InlineData(-1, 0)]
	[InlineData(0, 0)]
	[InlineData(2, 2)]
	public void Pages_SceneOpensOnThePageAskedByTheSceneBefore(int asked, int subScene)
	{
		Scene4(true, asked);
		Assert.Equal(subScene, root.obtainCurrentSubScene());
		Assert.Equal(subScene == 2, root.bathZone.activeSelf);
		SpringPosition strip = root.herramientas.GetComponent<SpringPosition>();
		Assert.Equal(subScene == 2 ? -1500f : 0f, strip == null ? 0f : strip.target.x);
	}

	/// <summary>
	/// The nappy opens only on page 1, outside dress-up and while not Removed. Opening sets the poo
	/// alpha to 0; in every other case it keeps 0.5.
	/// </summary>
	[Theory]
	[InlineData(1, false, ManagerPanal.statusPanalBebe.Clean, true)]
	[InlineData(2, false, ManagerPanal.statusPanalBebe.Clean, false)]
	[InlineData(1, true, ManagerPanal.statusPanalBebe.Clean, false)]
	[InlineData(1, false, ManagerPanal.statusPanalBebe.Removed, false)]
	public void Nappy_OpensOnlyInCareAwayFromTheBath(int page, bool dressUp, ManagerPanal.statusPanalBebe status, bool opens)
	{
		Scene4(true);
		root.currentScrollPage = page;
		root.isFirtSubscene = dressUp;
		mPanal.actualStatus = status;
		mPanal.cacaSprite.alpha = 0.5f;
		panal.SendMessage("OnTap");
		Assert.Equal(opens, mPanal.isPanalOpen);
		Assert.Equal(opens ? 0f : 0.5f, mPanal.cacaSprite.alpha);
		Assert.Equal(opens, Is(panal.GetComponent<Animator>(), "Abrir"));
	}

	[Fact]
	public void Bath_ShowerWakesTheBathZonesAndRinses()
	{
		Scene4(true);
		GameObject dirt = Zone("suciedad", typeof(ManagerSuciedad)), water = Zone("agua", typeof(ManagerAgua)), soap = Zone("jabon");
		dirt.SendMessage("showSuciedad");
		Prefab("Prefabs/2_ducha_02", typeof(ManagerDucha));
		GameObject shower = Tool("2_ducha_padre", null, typeof(DuchaDraggable));
		baby.Play("bebe_negro_llora");
		shower.SendMessage("OnDragStart");
		// Taking the shower enables the dirt, water and soap zones.
		Assert.True(On(dirt) && On(water) && On(soap));
		// The shower's sprite is transparent while its spray clone is out.
		Assert.Equal(0f, A(shower));
		GameObject spray = shower.transform.FindChild("2_ducha_02(Clone)").gameObject;
		EngineHost.Frame();
		foreach (GameObject z in new[] { dirt, water, soap }) spray.SendMessage("OnCollisionEnter", Hit(z));
		// One rinse leaves the dirt at 0.75, wets the water zone to 1 and turns the crying baby to
		// a smile.
		Assert.Equal(0.75f, A(dirt), 3);
		Assert.True(Is(baby, "bebe_sonrie"));
		Assert.Equal(1f, A(water));
		shower.SendMessage("OnDragEnd");
		EngineHost.Frame();
		// The soap zone and the spray are destroyed at the frame's end, hence the frame before the
		// null checks.
		Assert.True(soap == null && spray == null);
		Assert.False(On(dirt) || On(water));
		Assert.Equal(1f, A(shower));
		Assert.True(Home(shower));
	}

	[Theory]
	[InlineData(1, 0.75f)]
	[InlineData(4, 0f)]
	public void Bath_TowelDriesAQuarterPerRub(int rubs, float left)
	{
		Baby();
		GameObject water = Zone("agua", typeof(ManagerAgua));
		GameObject towel = Make("1_toalla", typeof(AudioSource), typeof(ManagerToalla));
		towel.GetComponent<ManagerToalla>().clipsRandom = "Sounds/toalla";
		water.SendMessage("mojar");
		for (int i = 0; i < rubs; i++) towel.SendMessage("OnCollisionEnter", Hit(water));
		Assert.Equal(left, A(water), 3);
		Assert.True(Is(baby, "bebe_sonrie"));
		water.SendMessage("mojar"); // wet again only once dry
		Assert.Equal(left == 0 ? 1f : left, A(water), 3);
	}

	[Fact]
	public void Bath_SpongeSoapsEachZoneOnceAndWipesDirtAtOnce()
	{
		Scene4(true);
		Prefab("Prefabs/jabon");
		GameObject zone = Zone("zonaJabonosa"), dirt = Zone("suciedad", typeof(ManagerSuciedad));
		dirt.SendMessage("showSuciedad");
		GameObject sponge = Tool("2_esponja_pez", t => t.GetComponent<BoxCollider>().size = new Vector3(100, 50, 1), typeof(ManagerEsponja), typeof(EsponjaDraggable));
		sponge.SendMessage("OnDragStart");
		// While dragged, the sponge's 100x50x1 collider shrinks to 20x10x0. OnDragEnd restores it.
		Assert.Equal(new Vector3(20, 10, 0), sponge.GetComponent<BoxCollider>().size);
		Assert.True(On(zone) && On(dirt));
		// The same zone entered twice gets a single soap child. The dirt drops straight to 0.
		foreach (GameObject z in new[] { zone, zone, dirt }) sponge.SendMessage("OnTriggerEnter", z.GetComponent<BoxCollider>());
		Assert.Equal(1, zone.transform.childCount);
		Assert.Equal(0f, A(dirt));
		sponge.SendMessage("OnDragEnd");
		Assert.Equal(new Vector3(100, 50, 1), sponge.GetComponent<BoxCollider>().size);
		Assert.False(On(zone) || On(dirt));
	}

	[Theory]
	[InlineData(false, "meado")]
	[InlineData(true, "bebe_sonrie")]
	public void Bottle_FeedingEndsInAWetNappyUnlessAlreadyWet(bool wet, string after)
	{
		Scene4(true);
		Next();
		if (wet) nino.SendMessage("addPipi");
		GameObject mouth = Zone("boca_nino");
		GameObject bottle = Tool("biberon", t => { t.tag = "biberon"; t.GetComponent<ManagerBiberon>().mpanal = mPanal; }, typeof(ManagerBiberon));
		bottle.SendMessage("OnDragStart");
		Assert.True(On(mouth));
		bottle.SendMessage("OnCollisionEnter", Hit(mouth));
		Assert.True(Is(baby, "bebe_biberon"));
		Assert.False(Seen(bottle));
		nino.SendMessage("biberonAnimationFinished");
		Assert.True(Is(baby, after));
		Assert.True(Seen(bottle) && Home(bottle));
		Assert.False(On(mouth));
	}

	[Fact]
	public void Pacifier_GivenThenBackAfterItsAnimation()
	{
		Scene4(true);
		GameObject mouth = Zone("boca_nino");
		// The mouth's manager gets the baby while inactive, before it wakes.
		mouth.SetActive(false);
		mouth.AddComponent<ManagerBoca>().bebe = nino;
		mouth.SetActive(true);
		GameObject dummy = Tool("1_chupete", t => t.tag = "chupete", typeof(MenuItemDraggable));
		dummy.SendMessage("OnDragStart");
		Assert.True(On(mouth));
		// The mouth, not the pacifier, receives this collision. The pacifier then hides and turns
		// off its collider.
		mouth.SendMessage("OnCollisionEnter", Hit(dummy));
		Assert.False(On(dummy) || Seen(dummy));
		dummy.SendMessage("OnDragEnd");
		Assert.False(On(mouth) || Seen(dummy));
		Assert.True(baby.GetBool("darChupete"));
		// The pacifier stays away while darChupete is set. It returns between 6.2 and 6.4 s.
		Run(6.2f);
		Assert.False(Seen(dummy));
		Run(0.2f);
		Assert.True(On(dummy) && Seen(dummy));
		Assert.False(baby.GetBool("darChupete"));
	}

	[Fact]
	public void Cream_StarSpongeSpreadsItAndItFadesAfterTwoSeconds()
	{
		Scene4(true);
		GameObject cream = Zone("crema", typeof(ManagerCrema));
		GameObject star = Tool("3_esponja_estrella", null, typeof(EsponjaCremaDraggable), typeof(ManagerBoteCrema));
		star.SendMessage("OnDragStart");
		Assert.True(On(cream));
		star.SendMessage("OnCollisionExit", Hit(cream));
		star.SendMessage("OnCollisionExit", Hit(cream));
		star.SendMessage("OnDragEnd");
		Assert.False(On(cream));
		Assert.True(Home(star));
		Run(1.9f);
		// Two rubs spread the cream. It holds 0.5 until two seconds have passed, then fades: 0.35
		// at 2.1 s.
		Assert.Equal(0.5f, A(cream), 3);
		Run(0.2f);
		Assert.Equal(0.35f, A(cream), 3);
	}

	[Fact]
	public void Talc_PowderFallsWhileShakenAndFadesAfterRelease()
	{
		Scene4(true);
		Prefab("Prefabs/particula_talco", typeof(Animation), typeof(AudioSource));
		GameObject talc = Tool("3_talco", null, typeof(TalcoDraggable));
		talc.SendMessage("OnDragStart");
		// The powder is a clone under the talc while shaking. On release it moves to the UI Root
		// and plays its hide animation, the talc's rotation resets and its collider stays off
		// until the powder is destroyed, about 2.6 s later.
		Transform fx = talc.transform.FindChild("particula_talco(Clone)");
		Assert.NotNull(fx);
		talc.SendMessage("OnDrag", new Vector2(200, 0));
		talc.SendMessage("OnDragEnd");
		Assert.Same(root.transform, fx.parent);
		Assert.True(fx.GetComponent<Animation>().IsPlaying("particulas_talco_hide"));
		Assert.Equal(Quaternion.identity, talc.transform.localRotation);
		Assert.True(Home(talc));
		Assert.False(On(talc));
		Run(2.6f);
		Assert.True(fx == null && On(talc));
	}

	[Fact]
	public void Toys_NewToyPlaysItsTouchAndStaysInTheRoom()
	{
		Baby();
		GameObject toy = Make("juguete", typeof(UI2DSprite), typeof(Animation), typeof(AudioSource), typeof(ManagerJuguete));
		EngineHost.Frame();
		toy.SendMessage("changeJuguete", new GameObject("pelota"));
		Assert.True(toy.GetComponent<Animation>().IsPlaying("muneco_touch"));
		// The sprite is set by hand, so an unchanged sprite shows that choosing the same toy name
		// again did nothing.
		Sprite shown = toy.GetComponent<UI2DSprite>().sprite2D = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero);
		toy.SendMessage("changeJuguete", new GameObject("pelota")); // the same toy again: nothing changes
		Assert.Same(shown, toy.GetComponent<UI2DSprite>().sprite2D);
		toy.SendMessage("OnDragStart");
		Assert.True(baby.GetBool("bebeSonrie"));
		toy.SendMessage("OnDrag", new Vector2(500, -500));
		EngineHost.Frame();
		// A drag of (500, -500) leaves the toy at (23, -51) after a frame.
		Assert.Equal(new Vector3(23, -51, 0), toy.transform.localPosition);
		toy.SendMessage("OnDragEnd");
		Assert.False(baby.GetBool("bebeSonrie"));
	}

	[Fact]
	public void Toys_AToyChosenBeforeItsObjectWakesPlaysItsSound()   // Sounds/fx_otros/fx_pelota: a blank clip
	{
		Baby();
		GameObject toy = new GameObject("juguete");
		toy.SetActive(false);
		foreach (Type t in new[] { typeof(UI2DSprite), typeof(Animation), typeof(AudioSource), typeof(ManagerJuguete) }) toy.AddComponent(t);
		// Called on the still-inactive object, it must still load the toy's sound clip.
		toy.GetComponent<ManagerJuguete>().changeJuguete(new GameObject("pelota"));
		Assert.Equal("fx_pelota", toy.GetComponent<AudioSource>().clip.name);
	}

	[Theory]
	[InlineData(1, false, 0.25f)]
	[InlineData(2, false, 0f)]
	[InlineData(1, true, 0f)]
	public void Dirt_BuildsUpOutOfTheBathWhileUndressed(int page, bool dressUp, float alpha)
	{
		Scene4(true);
		root.currentScrollPage = page;
		baby.SetBool("isDressUp", dressUp);
		GameObject dirt = Zone("suciedad", typeof(ManagerSuciedad));
		// Dirt stays at 0 for 40.5 s. A second later it reads 0.25, but only on page 1 with the
		// baby undressed.
		Run(40.5f);
		Assert.Equal(0f, A(dirt));
		Run(1f);
		Assert.Equal(alpha, A(dirt), 3);
	}
}
