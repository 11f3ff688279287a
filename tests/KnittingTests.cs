using UnityEngine;
using Xunit;

/// <summary>Knitting in scene 7: pick a wear and a yarn, knit it; the garment is kept for the dress-up scene.</summary>
public class KnittingTests : SceneTest
{
	GameObject root, drag, drawer, shine, tutorial, wearButton, red;
	UIRootScene3b scene;
	ManagerOvillo ovillo;

	// Scene 7 as saved: the wears and yarns to pick, the garment being knitted, the knitting area, the drawer.
	void Scene()
	{
		GameObject wear = new GameObject("bufanda");   // a wear's prefab: its knitting clip ends with an event
		EngineHost.RegisterPrefab("bufanda", wear);
		Put(wear, "base", typeof(UITexture));
		wear.AddComponent<AnimationFinish>().functionName = "Stop";
		GameObject popUp = new GameObject("popUpOvillo");
		EngineHost.RegisterPrefab("popUpOvillo", popUp);
		Put(Put(popUp, "popUp"), "text", typeof(UILabel));
		popUp.AddComponent<popUpOvillo>();

		Level(7);
		root = SceneRoot(typeof(UIRootScene3b));
		scene = root.GetComponent<UIRootScene3b>();
		Drawn(root, "Bkg", "fondo_tejer_rubia");
		GameObject hands = Put(root, "manos", typeof(Animation));
		hands.tag = "Manos";
		Drawn(hands, "mano", "mano_rubia");
		scene.Panel = Put(root, "Panel");
		scene.hebra = Put(root, "hebra", typeof(UI2DSprite)).GetComponent<UI2DSprite>();
		GameObject page = Put(root, "ovillos");
		scene.buttons = new[] { page };
		red = Yarn(page, "ovillos_rojo", Color.red);
		Yarn(page, "ovillos_azul", Color.blue);
		wearButton = Put(root, "bufanda");
		drag = Put(root, "ColliderDrag", typeof(BoxCollider), typeof(AudioSource));
		ovillo = scene.managerOvillo = drag.AddComponent<ManagerOvillo>();
		ovillo.prenda = NGUITools.AddChild(scene.Panel, wear);
		ovillo.prenda.name = "bufanda";
		ovillo.manos = hands.animation;
		ovillo.particulaBrillo = shine = Put(root, "brillo");
		shine.SetActive(false);
		ovillo.cajon = drawer = Put(root, "cajon", typeof(Animation));
		ovillo.tutorial = tutorial = Put(root, "tutorial");
		ovillo.clipsRandom = "Sounds/tejer";
		EngineHost.Frame();
	}

	// A yarn button: a ball whose picture is of its colour, and its pressed highlight.
	static GameObject Yarn(GameObject page, string name, Color color)
	{
		Texture2D picture = new Texture2D(1, 1);
		picture.SetPixel(0, 0, color);
		GameObject ball = Put(Put(page, name), "ovillo", typeof(UI2DSprite));
		ball.GetComponent<UI2DSprite>().sprite2D = Sprite.Create(picture, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
		Put(ball, "pulsado", typeof(UI2DSprite), typeof(ActivatePressed));
		return ball;
	}

	// The player holds the knitting area and swipes.
	void Knit(Vector2 swipe)
	{
		drag.SendMessage("OnPress", true);
		UICamera.currentTouch.delta = swipe;
		drag.SendMessage("OnDrag", swipe);
	}

	bool Kept(string wear, string color)
	{
		return Singleton.GetInstance().getWears().Exists(p => p.wear == wear && p.color == color);
	}

	[Fact]
	public void AWearKnittedInTheChosenYarnIsKeptForTheDressUpScene()
	{
		Scene();
		root.SendMessage("selectWear", wearButton);
		root.SendMessage("selectOvillo", red);
		GameObject wear = ovillo.prenda;
		Assert.Equal(scene.Panel.transform, wear.transform.parent);
		Assert.Equal(Color.red, wear.transform.Find("base").GetComponent<UITexture>().color);
		Assert.True(red.GetComponentInChildren<ActivatePressed>().GetComponent<UI2DSprite>().enabled);

		Knit(new Vector2(25, 0));
		Assert.True(wear.animation.IsPlaying("tejer_bufanda"));
		wear.SendMessage("onFinishAnim");   // the knitting clip's end event
		Run(2.1f);

		Assert.True(drawer.animation.IsPlaying("cajon_entra"));
		Assert.Equal("You have knitted a new garment!", root.transform.Find("popUpOvillo/popUp/text").GetComponent<UILabel>().text);
		Assert.True(Kept("bufanda", "rojo"));
		Assert.Single(Singleton.GetInstance().getWears());
	}

	[Theory]
	[InlineData(25f, 0f, true)]    // across: a stitch, at half speed
	[InlineData(0f, 25f, false)]   // up and down: no stitch
	public void OnlySwipesAcrossKnitAndKnittingPausesWhenTheFingerRests(float dx, float dy, bool knits)
	{
		Scene();
		Knit(new Vector2(dx, dy));
		AnimationState clip = ovillo.prenda.animation["tejer_bufanda"];
		Assert.Equal(knits, clip.enabled);
		Assert.Equal(knits, shine.activeSelf);
		if (knits) Assert.Equal(0.5f, clip.speed, 3);

		Run(0.25f);
		Assert.Equal(!knits, tutorial != null);
		Assert.Equal(0f, clip.speed);
		Assert.False(shine.activeSelf || ovillo.manos.enabled);
	}

	[Fact]
	public void TheKnittedWearGoesToTheDrawerThenComesBackNewAndEachWearIsKeptOncePerYarn()
	{
		Scene();
		GameObject wear = ovillo.prenda;
		Knit(new Vector2(25, 0));
		wear.SendMessage("onFinishAnim");
		Run(2.1f);
		Assert.False(drag.collider.enabled);
		drag.SendMessage("finishAnimation");   // the drawer is in: the wear is put in it
		Run(0.6f);
		Assert.Equal(drawer.transform, wear.transform.parent);
		Assert.Equal(0.7f, wear.transform.localScale.x, 3);

		root.transform.Find("popUpOvillo").SendMessage("touchConfirm");   // confirm closes, as cancel
		Run(0.6f);
		Assert.Null(root.transform.Find("popUpOvillo"));
		Run(2f);
		Assert.True(drawer.animation.IsPlaying("cajon_sale"));
		drag.SendMessage("finishAnimation");   // the drawer is out: a new wear of the same kind to knit
		EngineHost.Frame();
		Assert.True(wear == null);
		Assert.Equal("bufanda", ovillo.prenda.name);
		Assert.Equal(scene.Panel.transform, ovillo.prenda.transform.parent);
		Assert.True(drag.collider.enabled);

		ovillo.prenda.SendMessage("onFinishAnim");
		Run(2.1f);
		Assert.Single(Singleton.GetInstance().getWears());
		root.SendMessage("selectOvillo", red);
		ovillo.prenda.SendMessage("onFinishAnim");
		Run(2.1f);
		Assert.True(Kept("bufanda", "blanco") && Kept("bufanda", "rojo"));
		Assert.Equal(2, Singleton.GetInstance().getWears().Count);
	}

	[Fact]
	public void TheKnittingHandsAndRoomTakeTheChosenMothersColour()
	{
		Art("Sprites/fondo_tejer_pelirroja", "Sprites/tejer_manos_aguja/mano_pelirroja");
		UIManager.selectedMom = "Pelirroja";
		Scene();
		Assert.Equal("fondo_tejer_pelirroja", root.transform.Find("Bkg").GetComponent<UI2DSprite>().sprite2D.name);
		Assert.Equal("mano_pelirroja", root.transform.Find("manos/mano").GetComponent<UI2DSprite>().sprite2D.name);
	}
}
