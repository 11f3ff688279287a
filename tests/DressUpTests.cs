/*
 * Builds the dress-up scene (level 5) by hand around UIRootScene5 and drives it as a player would.
 * Menu buttons send UIButtonMessage calls, and garments are dragged with OnDragStart, OnDrag and
 * OnDragEnd, optionally after a collision with the figure's collider. Each figure is a GameObject
 * whose children are slots holding a sprite named after the slot. A slot still showing its own
 * name was left alone, and a null sprite means the garment was taken off. The tests check which
 * slots change, which are cleared and which stay.
 */
using UnityEngine;
using Xunit;

// Dress-up in scene 5. Garment art used: Resources/Sprites/ropa_bebe/zOcio_gorro_rojo and body_rosa_01..03 (blank).
public class DressUpTests : GameTest
{
	/// <summary>
	/// Set by Scene5 and read by the helpers afterwards, so Scene5 must run first in every test.
	/// figure is the drop zone whose collider Dress reports in the collision.
	/// </summary>
	GameObject ui, babyFig, momFig, figure;

	static GameObject Btn(GameObject parent, string name, string tag, GameObject target, string fn)
	{
		// Each button gets a collider, a sprite, press feedback and a UIButtonMessage that calls
		// fn on target, as a scene button would.
		GameObject b = Child(parent, name, typeof(BoxCollider), typeof(UI2DSprite), typeof(ActivatePressed), typeof(UIButtonMessage));
		b.tag = tag;
		b.GetComponent<UIButtonMessage>().target = target;
		b.GetComponent<UIButtonMessage>().functionName = fn;
		return b;
	}

	static MenuOneSelected Menu(string name, string tag, GameObject target, int categories)
	{
		GameObject m = new GameObject(name);
		// Kept inactive while the buttons are added, so MenuOneSelected does not wake up until its
		// buttons array is filled.
		m.SetActive(false);
		MenuOneSelected one = m.AddComponent<MenuOneSelected>();
		one.buttons = new GameObject[categories];
		for (int i = 0; i < categories; i++) one.buttons[i] = Btn(Child(m, "b" + (i + 1)), "btn", tag, target, "touchBtnMenu");
		m.SetActive(true);
		return one;
	}

	static GameObject Figure(string name, params string[] slots)
	{
		GameObject f = Make(name);
		// Every slot starts with a sprite named after the slot itself, which is how later asserts
		// tell an untouched slot from a dressed or cleared one.
		foreach (string s in slots) Child(f, s, typeof(UI2DSprite)).GetComponent<UI2DSprite>().sprite2D = Art(s);
		return f;
	}

	static Sprite Art(string name)
	{
		Sprite sp = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero);
		sp.name = name;
		return sp;
	}

	static Sprite Shown(GameObject fig, string slot) { return fig.transform.FindChild(slot).GetComponent<UI2DSprite>().sprite2D; }

	// Scene 5: the mother and baby menus, the side menu of garment lists, the two figures and the drop zone.
	UIRootScene5 Scene5(string knittedForMother = null)
	{
		// Level 5 is loaded and a frame run before anything is built, so the objects below are
		// made in the loaded scene.
		Application.LoadLevel(5);
		EngineHost.Frame();
		UIManager.inAppIDAll = "all"; // left by the home scene's UIManager
		AnalyticsOff();
		Make("Madre", typeof(UIAnchor)).tag = "Madre";
		Make("tutorial_dress");
		// Registered under the name the scene uses for its sparkle. The mother tests count it as
		// the one child left on a dressed slot.
		EngineHost.RegisterPrefab("destello_scn5", new GameObject("destello"));
		figure = Make("Collider", typeof(BoxCollider));
		babyFig = Figure("ropa_bebe", "vestido", "vestido_02", "pantalon", "calcetines", "gafas", "camiseta", "camiseta_02",
			"camiseta_03", "diadema", "gorro", "zapatos", "falda", "body", "body_02", "body_03", "rebeca");
		momFig = Figure("ropa_madre", "vestido_01", "vestido_02", "top_01", "top_02", "pantalon", "falda", "joya_abajo");
		ui = new GameObject("UI Root");
		// UI Root stays inactive until every reference UIRootScene5 uses is assigned.
		// SetActive(true) then starts it, and the frame after lets its start-up run.
		ui.SetActive(false);
		ui.AddComponent<UIRoot>();
		ui.AddComponent<AnalyticsTimerItem>().timeLimits = new[] { 25 };
		UIRootScene5 root = ui.AddComponent<UIRootScene5>();
		root.menuMama = Menu("menuMama", "btnMenuMama", ui, 2);
		root.menuBebe = Menu("menuBebe", "btnMenuBebe", ui, 1);
		root.defaultBotonMama = root.menuMama.buttons[0];
		root.defaultBotonBebe = root.menuBebe.buttons[0];
		root.menuLateral = Make("menuLateral", typeof(UI2DSprite));
		GameObject clip = Child(root.menuLateral, "Panel_Clipping", typeof(UIScrollView));
		// The three garment lists start inactive. GameObject.Find only finds active objects, so
		// the later check on Panel_Clipping/1_mama only shows that list is no longer active after
		// the switch to the baby.
		foreach (string list in new[] { "1_mama", "2_mama", "1_bebe" }) Child(clip, list, typeof(UIMyGrid)).SetActive(false);
		// A knitted garment for the mother is placed in 1_mama before activation, so the scene
		// already has it when it starts.
		if (knittedForMother != null) Child(clip.transform.FindChild("1_mama").gameObject, knittedForMother, typeof(UI2DSprite));
		ui.SetActive(true);
		EngineHost.Frame();
		return root;
	}

	// The button that turns the menus to the baby's.
	void BabyMenu()
	{
		// The button is made on the spot with the btnMenuBebe tag and sends touchChangeMenu to UI
		// Root. Run(0.6f) lets the menu change finish before the asserts.
		Btn(Make("bar"), "btnBebe", "btnMenuBebe", ui, "touchChangeMenu").GetComponent<UIButtonMessage>().Send();
		Run(0.6f);
	}

	GameObject Garment(string list, string name, System.Type script)
	{
		// Garments are added as children of a list, with a Rigidbody and a collider, so they take
		// part in the drag and collision messages. The script passed in decides which figure they
		// dress.
		GameObject g = Child(GameObject.Find("Panel_Clipping").transform.FindChild(list).gameObject, name, typeof(UI2DSprite), typeof(Rigidbody), typeof(BoxCollider));
		g.AddComponent(script);
		return g;
	}

	void Dress(GameObject g, bool onFigure)
	{
		// One frame first so the garment's own start-up has run before the drag messages arrive.
		EngineHost.Frame();
		g.SendMessage("OnDragStart");
		g.SendMessage("OnDrag", new Vector2(300, 300));
		// The collision is sent straight to the garment instead of waiting for physics, so
		// onFigure alone decides whether it counts as dropped on the figure.
		if (onFigure) g.SendMessage("OnCollisionEnter", new Collision(figure.GetComponent<BoxCollider>()));
		g.SendMessage("OnDragEnd");
	}

	[Fact]
	public void KnittedHatIsOfferedAndDressesTheBaby()
	{
		Singleton.GetInstance().insertWear("gorro", "rojo"); // knitted in the knitting scene
		UIRootScene5 root = Scene5();
		GameObject lista = GameObject.Find("Panel_Clipping").transform.FindChild("1_bebe").gameObject;
		// A knitted hat the player never made (only the red one was inserted). The test expects it
		// to be gone from the baby list once that list opens.
		Child(lista, "zOcio_gorro_azul", typeof(UI2DSprite));
		GameObject hat = Garment("1_bebe", "zOcio_gorro_rojo", typeof(ManagerRopaBebe));
		// Moved off its grid place so the later asserts can see the grid put it back at zero.
		hat.transform.localPosition = new Vector3(200, 0, 0);
		BabyMenu();

		Assert.True(lista.activeSelf);
		Assert.Null(GameObject.Find("Panel_Clipping/1_mama"));
		Assert.True(root.menuBebe.gameObject.activeSelf && !root.menuMama.gameObject.activeSelf);
		Assert.Equal("menu_lateral_bebe", root.menuLateral.GetComponent<UI2DSprite>().sprite2D.name);
		Assert.Null(GameObject.Find("1_bebe/zOcio_gorro_azul"));
		Assert.Equal(Vector3.zero, hat.transform.localPosition); // the grid closes the gap
		Dress(hat, true);
		Run(1);
		// Dropping the hat puts its sprite in the gorro slot and clears diadema, which cannot be
		// worn with it.
		Assert.Equal("zOcio_gorro_rojo", Shown(babyFig, "gorro").name);
		Assert.Equal(new Vector2(1, 1), babyFig.transform.FindChild("gorro").GetComponent<UI2DSprite>().localSize);   // the new art's size
		Assert.Null(Shown(babyFig, "diadema"));
		// The dress tutorial is no longer found after the first garment is dressed.
		Assert.Null(GameObject.Find("tutorial_dress"));
		Assert.Equal(Vector3.zero, hat.transform.localPosition);
		Assert.False(Logged("Exception"));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void Baby_LayeredGarmentFillsItsLayersOnlyWhenDroppedOnTheBaby(bool onFigure)
	{
		Scene5();
		BabyMenu();
		Dress(Garment("1_bebe", "body_rosa", typeof(ManagerRopaBebe)), onFigure);
		// The body art comes in three layers. Dropped on the baby, body, body_02 and body_03 get
		// body_rosa_01, _02 and _03 in that order, gorro and pantalon are cleared, and gafas
		// stays. Dropped elsewhere, every slot keeps its own placeholder.
		Assert.Equal(onFigure ? "body_rosa_01" : "body", Shown(babyFig, "body").name);
		Assert.Equal(onFigure ? "body_rosa_02" : "body_02", Shown(babyFig, "body_02").name);
		Assert.Equal(onFigure ? "body_rosa_03" : "body_03", Shown(babyFig, "body_03").name);
		Assert.Equal(onFigure, Shown(babyFig, "gorro") == null);
		Assert.Equal(onFigure, Shown(babyFig, "pantalon") == null);
		Assert.NotNull(Shown(babyFig, "gafas"));
	}

	/// <summary>
	/// Each row is a garment, a slot it clears and a slot it leaves alone. For example,
	/// pantalon_azul clears falda and keeps camiseta.
	/// </summary>
	[Theory]
	[InlineData("pantalon_azul", "falda", "camiseta")]
	[InlineData("falda_azul", "pantalon", "camiseta")]
	[InlineData("camiseta_azul", "rebeca", "pantalon")]
	[InlineData("vestido_azul", "zapatos", "gafas")]
	[InlineData("diadema_azul", "gorro", "zapatos")]
	public void Baby_GarmentTakesOffWhatItCannotBeWornWith(string garment, string off, string kept)
	{
		Scene5();
		BabyMenu();
		Dress(Garment("1_bebe", garment, typeof(ManagerRopaBebe)), true);
		Assert.Null(Shown(babyFig, off));
		Assert.NotNull(Shown(babyFig, kept));
	}

	[Fact]
	public void Mother_KnittedGarmentInTheCategoryOpenAtLoadIsOffered()
	{
		// The mother's first list is the one open at load, so a knitted scarf placed in it must
		// still be found there after the scene starts.
		Singleton.GetInstance().insertWear("bufanda", "rojo");
		Scene5("zOcio_bufanda_rojo");
		Assert.NotNull(GameObject.Find("1_mama/zOcio_bufanda_rojo"));
	}

	[Fact]
	public void Mother_JewelGoesToItsOwnSlot()
	{
		Scene5();
		Dress(Garment("1_mama", "joya_abajo_perla", typeof(ManagerRopaMadre)), true);
		Assert.Equal(1, momFig.transform.FindChild("joya_abajo").childCount); // the sparkle on the dressed slot
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void Mother_SkirtOverADressTakesItOffAndAddsAPlainTop(bool dressWorn)
	{
		Scene5();
		if (!dressWorn) momFig.transform.FindChild("vestido_01").GetComponent<UI2DSprite>().sprite2D = null;
		// A skirt always clears pantalon. If a dress was worn it also clears vestido_02 and puts
		// top_00 in top_01. Otherwise top_01 keeps its placeholder. top_02 is untouched either
		// way.
		Dress(Garment("1_mama", "falda_azul", typeof(ManagerRopaMadre)), true);
		Assert.Null(Shown(momFig, "pantalon"));
		Assert.Equal(dressWorn, Shown(momFig, "vestido_02") == null);
		Assert.Equal(dressWorn ? "top_00" : "top_01", Shown(momFig, "top_01").name); // the plain top over a dress
		Assert.NotNull(Shown(momFig, "top_02"));
		Assert.Equal(1, momFig.transform.FindChild("falda").childCount); // the sparkle on the dressed slot
	}
}
