/*
 * Drives scene 2's medical tools on a scene that Scene builds by hand. That method wires the
 * managers into UIRootScene2 and into the mother's ManagerMadre, then runs one frame so their
 * start-up code sees every reference. Tests send the same messages the engine or the UI would send
 * (OnDragStart, OnCollisionEnter, OnCollisionExit, OnDragEnd and the touch handlers) and advance
 * time with Run. They then read the animation states, the Animator parameters, collider flags and
 * manager fields. Drop packs a whole drag into one call, MomIn checks the mother's animator state
 * on layer 0, and On reads a child collider's enabled flag.
 */
using UnityEngine;
using Xunit;

/// <summary>Medical care in scene 2: vitamins and fever, blood pressure, ultrasound, stethoscope, thermometer, zoom.</summary>
public class MedicalTests : SceneTest
{
	/// <summary>
	/// Set by Scene and shared by the test methods; they stay null until Scene runs.
	/// </summary>
	GameObject root, bkg, mom, mouth, bar, gauge, valve, thought, screen, probe, pill, termo, stetho;
	UIRootScene2 scene;
	ManagerVitaminas vitaminas;
	ManagerMadre madre;
	Animator anim;

	// Scene 2 as saved: the UI Root with the shelf and the tools, the mother with her mouth and hearts; then a frame.
	void Scene()
	{
		Level(2);
		root = SceneRoot(typeof(UIRootScene2));
		scene = root.GetComponent<UIRootScene2>();
		bkg = Put(root, "Bkg");
		mom = Put(root, "Madre", typeof(Animator), typeof(BoxCollider));
		// Tags let code find the mother and the fever parent by tag; the fever test looks up
		// padreFiebre this way.
		mom.tag = "Madre";
		mouth = Put(mom, "Boca", typeof(BoxCollider));
		Put(mom, "HeartMum", typeof(BoxCollider));
		Put(mom, "HeartSon", typeof(BoxCollider));
		Put(root, "fiebres").tag = "padreFiebre";
		bar = Put(root, "barra_vitaminas", typeof(Animation));
		gauge = Put(root, "tensiometro", typeof(Animation));
		thought = Put(root, "ecografia_pensamiento", typeof(Animation));
		Put(root, "ecografia_collider_neutral", typeof(BoxCollider));
		screen = Put(root, "estetoscopio_pantalla", typeof(Animation));
		// Tools and the vitamin sit in slots ("hueco...") under the herramientas shelf, so a
		// returned tool's parent is its slot, as the thermometer test checks.
		GameObject shelf = scene.herramientas = Put(root, "herramientas", typeof(UIScrollView));
		scene.slides = Put(root, "slides");
		scene.flechaDer = Put(root, "flecha_der", typeof(BoxCollider));
		scene.flechaIzq = Put(root, "flecha_izq", typeof(BoxCollider));
		scene.nextFlecha = Put(root, "flecha_next", typeof(Animation));
		valve = scene.tensiometro_Valvula = Put(root, "valvula", typeof(BoxCollider), typeof(Animation), typeof(UIButtonMessage));
		pill = Put(Put(shelf, "hueco"), "vitamina", typeof(UI2DSprite), typeof(BoxCollider), typeof(ManagerVitaminas));
		vitaminas = scene.managerVitaminas = pill.GetComponent<ManagerVitaminas>();
		GameObject m = Put(root, "m_tensiometro", typeof(ManagerTensiometro));
		(scene.managerTensiometro = m.GetComponent<ManagerTensiometro>()).valvula = valve.animation;
		valve.GetComponent<UIButtonMessage>().target = m;
		valve.GetComponent<UIButtonMessage>().functionName = "touchValvula";
		probe = Put(shelf, "m_ecografo", typeof(BoxCollider), typeof(UI2DSprite));
		GameObject images = Put(probe, "Panel_Ecografo");
		// Both ultrasound images start hidden; the sex test expects only the matching one to come
		// on after the hold.
		Put(images, "ecografia_nina").SetActive(false);
		Put(images, "ecografia_nino").SetActive(false);
		scene.managerEcografo = probe.AddComponent<ManagerEcografo>();
		termo = Tool(shelf, "termometro", typeof(ManagerTermometro));
		stetho = Tool(shelf, "estetoscopio", typeof(ManagerEstetoscopio));
		screen.AddComponent<PantallaEstetoscopio>().managerDestino = stetho.GetComponent<ManagerEstetoscopio>();
		madre = mom.AddComponent<ManagerMadre>();
		anim = mom.GetComponent<Animator>();
		// The stethoscope and thermometer tests check that this goes false while a tool is in use
		// and comes back true afterwards.
		anim.SetBool("enablePataditas", true);   // the controller's default
		madre.managerVitaminas = vitaminas;
		madre.termBocadillo5 = Put(root, "bocadillo5", typeof(UI2DSprite)).GetComponent<UI2DSprite>();
		madre.termBocadillo6 = Put(root, "bocadillo6", typeof(UI2DSprite)).GetComponent<UI2DSprite>();
		// One frame lets the added components run their start-up before any test sends messages.
		EngineHost.Frame();
	}

	static GameObject Tool(GameObject shelf, string name, System.Type manager)
	{
		GameObject tool = Put(Put(shelf, "hueco_" + name), name);
		Put(tool, "base", typeof(UI2DSprite));
		Put(tool, "collider_position");
		// Full size is 200×400; the thermometer test checks that it shrinks to 20×40 while dragged
		// and returns to 200×400 once given back.
		tool.AddComponent<BoxCollider>().size = new Vector3(200, 400, 1);
		tool.AddComponent<AudioSource>();
		tool.AddComponent<Animation>();
		tool.AddComponent(manager);
		return tool;
	}

	// Dragged, then let go over the given collider or none.
	static void Drop(GameObject item, GameObject over)
	{
		item.SendMessage("OnDragStart");
		// A null target leaves out the collision, so the item is let go over nothing.
		if (over != null) item.SendMessage("OnCollisionEnter", new Collision(over.GetComponent<Collider>()));
		item.SendMessage("OnDragEnd");
	}

	bool MomIn(string state) { return anim.GetCurrentAnimatorStateInfo(0).IsName(state); }
	/// <summary>
	/// The path is relative to the UI Root, such as "Madre/HeartMum"; a missing child makes Find
	/// return null and the call throw.
	/// </summary>
	bool On(string child) { return root.transform.Find(child).GetComponent<BoxCollider>().enabled; }

	// The fever, the prefab the mother's animation event adds.
	static void FeverPrefab()
	{
		GameObject fever = new GameObject("fiebre");
		// The path "Prefabs/fiebre" is where the mother's addFiebre instantiates from, and the tag
		// fiebre lets the test find the copy.
		EngineHost.RegisterPrefab("Prefabs/fiebre", fever);
		fever.tag = "fiebre";
		fever.AddComponent<UI2DSprite>();
	}

	[Fact]
	public void AVitaminOnTheMouthRaisesTheBarAndStepsTheFeverDown()
	{
		FeverPrefab();
		Scene();
		// Sending addFiebre directly stands for the animation event; after it the bar reads 0.
		mom.SendMessage("addFiebre");
		Assert.Equal(0, vitaminas.actualValue);

		Drop(pill, mouth);

		Assert.Equal(1, vitaminas.actualValue);
		Assert.True(bar.animation.IsPlaying("vit_subir_01"));
		Assert.True(MomIn("acepta_vitaminas"));
		// One of the three pills needed lowers the fever sprite's alpha to 0.66, compared to three
		// decimals.
		Assert.Equal(0.66f, GameObject.FindWithTag("fiebre").GetComponent<UI2DSprite>().alpha, 3);
	}

	[Fact]
	public void TheFeverComesOnceShowsHighOnTheThermometerAndThreeVitaminsCureIt()
	{
		FeverPrefab();
		Scene();
		mom.SendMessage("addFiebre");
		// A second addFiebre must not add a second fever: the parent keeps exactly one child.
		mom.SendMessage("addFiebre");
		GameObject parent = GameObject.FindWithTag("padreFiebre");
		Assert.Equal(1, parent.transform.childCount);
		Assert.True(anim.GetBool("tieneFiebre"));
		// While feverish, the thermometer bubbles show 101 and high; after the cure they show 98
		// and safe.
		Assert.Equal("digitos_101", madre.termBocadillo5.sprite2D.name);
		Assert.Equal("digitos_high", madre.termBocadillo6.sprite2D.name);

		for (int i = 0; i < 3; i++)
		{
			// Each pill is given with the mother back in idle, because a pill given during
			// acepta_vitaminas is not counted.
			anim.Play("idle");
			Drop(pill, mouth);
			EngineHost.Frame();
		}

		Assert.Equal(0, parent.transform.childCount);
		Assert.False(anim.GetBool("tieneFiebre"));
		Assert.Equal("digitos_98", madre.termBocadillo5.sprite2D.name);
		Assert.Equal("digitos_safe", madre.termBocadillo6.sprite2D.name);
	}

	[Theory]
	[InlineData(1, false, "idle", 2, "")]                                // missed the mouth: falls away
	[InlineData(3, true, "idle", 4, "rechaza_vitaminas2")]               // the bar is full: refused
	[InlineData(2, true, "acepta_vitaminas", 3, "acepta_vitaminas")]     // while she swallows: not counted
	public void PillsCountOnlyOnTheMouthBelowTheTopAndOneAtATime(int pills, bool onMouth, string momBetween, int barAfter, string momAfter)
	{
		Scene();
		for (int i = 0; i < pills; i++)
		{
			// Between pills, the mother is put in momBetween, the state the case tests.
			if (i > 0) anim.Play(momBetween);
			Drop(pill, onMouth ? mouth : null);
		}
		// 0.6 s lets every pill go back to its slot, disabled and at local zero, whether it was
		// accepted, refused or missed.
		Run(0.6f);

		// The bar starts at 2. A miss keeps it at 2; three pills from idle give 3 and then 4, and
		// the third is refused at the top; a second pill during acepta_vitaminas leaves 3.
		Assert.Equal(barAfter, vitaminas.actualValue);
		Assert.True(MomIn(momAfter));
		Assert.False(pill.GetComponent<UI2DSprite>().enabled);
		Assert.Equal(Vector3.zero, pill.transform.localPosition);
	}

	[Theory]
	[InlineData("touchVitamina", "pataditas")]
	[InlineData("touchTermometro", "")]
	public void TappingTheMotherShowsTheBabysKicksUnlessATool(string tool, string state)
	{
		Scene();
		// The message picks the active tool. With the vitamin picked, touching the mother plays
		// pataditas; with the thermometer picked, the state is checked against an empty name.
		root.SendMessage(tool);
		mom.SendMessage("touchMadre");
		Assert.True(MomIn(state));
	}

	[Fact]
	public void TheBarDropsAStepEveryThirtySecondsDownToEmpty()
	{
		Scene();
		// From 2, 30.5 s brings one step down to 1 with vit_bajar_02, and 90 s more reach 0.
		Run(30.5f);
		Assert.Equal(1, vitaminas.actualValue);
		Assert.True(bar.animation.IsPlaying("vit_bajar_02"));
		Run(90f);
		Assert.Equal(0, vitaminas.actualValue);
	}

	[Theory]
	[InlineData("touchTensiometro", 1, 2, 3f)]
	[InlineData("touchEcografo", 1, 1, 3f)]
	[InlineData("touchEcografo", 2, 0, 1f)]
	public void ToolButtonsZoomOnTheirPlaceAndPressedAgainZoomOut(string button, int presses, int status, float scale)
	{
		Scene();
		for (int i = 0; i < presses; i++)
		{
			// The root itself is passed as the sender. The valve collider stays off during the
			// zoom, and 1.1 s lets each zoom finish.
			root.SendMessage(button, root);
			Assert.False(valve.collider.enabled);
			Run(1.1f);
		}

		// One tensiometer press gives status 2 and background scale 3, one ultrasound press gives
		// status 1 and scale 3, and a second press returns to 0 and scale 1.
		Assert.Equal(status, scene.statusCamera);
		Assert.Equal(scale, bkg.transform.localScale.x, 3);
		// The valve and the gauge are live only at status 2, and the thought bubble only at status
		// 1.
		Assert.Equal(status == 2, valve.collider.enabled);
		Assert.Equal(status == 2, gauge.animation.IsPlaying("tensiometro_aparecer"));
		Assert.Equal(status == 1, thought.animation.IsPlaying("boc_entrar"));
	}

	[Fact]
	public void TheGaugeRisesEveryThirdValveTapAndLocksWhenFullUntilItsAnimationEnds()
	{
		// Each valve tap instantiates this under the manager's object, so that object's childCount
		// counts the accepted taps.
		EngineHost.RegisterPrefab("tensiometro_bola", new GameObject("tensiometro_bola")); // a puff of the bulb
		Scene();
		root.SendMessage("touchTensiometro", root);
		Run(1.1f);
		UIButtonMessage tap = valve.GetComponent<UIButtonMessage>();
		GameObject m = scene.managerTensiometro.gameObject;

		// Three taps give the first inflation step, and nine more (twelve in all) reach step 04,
		// the full gauge. A thirteenth tap while locked adds no puff, so twelve children remain.
		for (int i = 0; i < 3; i++) tap.Send();
		Assert.True(gauge.animation.IsPlaying("tensiometro_inflado_01"));
		for (int i = 0; i < 9; i++) tap.Send();
		Assert.True(gauge.animation.IsPlaying("tensiometro_inflado_04"));
		tap.Send();
		Assert.Equal(12, m.transform.childCount);

		// Once the full animation's end is reported, the next tap is accepted again (13 children)
		// and plays the reset.
		m.SendMessage("finishedTouchValvula");
		tap.Send();
		Assert.Equal(13, m.transform.childCount);
		Assert.True(gauge.animation.IsPlaying("tensiometro_reset"));
	}

	[Theory]
	[InlineData(typeof(EcografoDraggable))]
	[InlineData(typeof(EcografiaDraggable))]
	public void TheDraggedProbeZoomsInThenOutAgain(System.Type probeType)
	{
		Scene();
		GameObject dragged = Put(root, "ecografo_drag", typeof(UI2DSprite), typeof(Animator), typeof(BoxCollider), probeType);
		// The frame lets the new draggable start up. The first ActivarEcografo zooms in to status
		// 1; after 1.1 s the second zooms out to 0.
		EngineHost.Frame();
		dragged.SendMessage("ActivarEcografo");
		Assert.Equal(1, scene.statusCamera);
		Run(1.1f);
		dragged.SendMessage("ActivarEcografo");
		Assert.Equal(0, scene.statusCamera);
	}

	[Theory]
	[InlineData(true, "boc_girl", "ecografia_nina")]
	[InlineData(false, "boc_boy", "ecografia_nino")]
	public void TheProbeHeldFourSecondsOnTheBellyShowsTheBabysSex(bool girl, string bubble, string image)
	{
		// The static isNina is set before Scene so the scene reads the chosen sex.
		UIManager.isNina = girl;
		Scene();
		root.SendMessage("touchEcografo", root);
		Run(1.1f);
		Collision belly = new Collision(root.transform.Find("ecografia_collider_neutral").collider);

		probe.SendMessage("OnDragStart");
		probe.SendMessage("OnCollisionEnter", belly);
		Assert.True(thought.animation.IsPlaying(bubble));
		// Worked timing: 3 s on the belly, then an exit and a new entry, then 3 s more leave the
		// image hidden despite 6 s of contact; 1.2 s more make 4.2 s since entry and show it.
		Run(3f);
		probe.SendMessage("OnCollisionExit", belly);   // slipped off: the count starts again
		probe.SendMessage("OnCollisionEnter", belly);
		Run(3f);
		Assert.False(probe.transform.Find("Panel_Ecografo/" + image).gameObject.activeSelf);
		Run(1.2f);
		Assert.True(probe.transform.Find("Panel_Ecografo/" + image).gameObject.activeSelf);
	}

	[Theory]
	[InlineData("HeartMum", "estetos_latido_madre")]
	[InlineData("HeartSon", "estetos_latido_nino")]
	public void TheStethoscopeOnAHeartPlaysItsBeatOnTheScreen(string heart, string beat)
	{
		Scene();
		// Starting the drag plays the screen's entry and turns the kicks off; the heart colliders
		// come on only after finishAnimationEnter.
		stetho.SendMessage("OnDragStart");
		Assert.True(screen.animation.IsPlaying("estetoscopio_entrar"));
		Assert.False(anim.GetBool("enablePataditas"));
		screen.SendMessage("finishAnimationEnter");
		Assert.True(On("Madre/" + heart));

		stetho.SendMessage("OnCollisionEnter", new Collision(root.transform.Find("Madre/" + heart).collider));
		Assert.True(screen.animation.IsPlaying(beat));
		// Dropping the stethoscope disables both hearts and its own collider until the screen
		// reports finishAnimationExit.
		stetho.SendMessage("OnDragEnd");
		Assert.False(On("Madre/HeartMum") || On("Madre/HeartSon") || stetho.collider.enabled);
		Assert.True(screen.animation.IsPlaying("estetoscopio_salir"));

		screen.SendMessage("finishAnimationExit");
		Assert.True(stetho.collider.enabled);
		Assert.True(anim.GetBool("enablePataditas"));
	}

	[Fact]
	public void TheThermometerHeldInTheMouthEightSecondsIsGivenBackToItsPlace()
	{
		Scene();
		termo.SendMessage("OnDragStart");
		Assert.True(MomIn("madre_termometro"));
		Assert.Equal(new Vector3(20, 40, 1), termo.GetComponent<BoxCollider>().size);   // only its tip touches
		termo.SendMessage("OnCollisionEnter", new Collision(mouth.collider));
		Assert.True(MomIn("madre_termometro_03"));

		// After 8.1 s in the mouth, the mother returns to idle2 and the thermometer's collider is
		// switched off.
		Run(8.1f);
		Assert.True(MomIn("idle2") && !termo.collider.enabled);
		Run(0.6f);   // its collider is off, so no exit comes: it is given back all the same
		Assert.True(termo.collider.enabled);
		termo.SendMessage("OnCollisionExit", new Collision(mouth.collider));
		Run(0.6f);

		// Given back means re-parented under its slot, with its collider on at full size and the
		// kicks re-enabled.
		Assert.Equal("hueco_termometro", termo.transform.parent.name);
		Assert.True(termo.collider.enabled);
		Assert.Equal(new Vector3(200, 400, 1), termo.GetComponent<BoxCollider>().size);
		Assert.True(anim.GetBool("enablePataditas"));
	}
}
