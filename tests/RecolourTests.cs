using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>What the scene tests share: a level with its analytics, objects nested as saved, art (most is not shipped).</summary>
public abstract class SceneTest : GameTest, IDisposable
{
	static readonly string GameResources = Path.Combine(Root, "Resources");

	public new void Dispose()
	{
		EngineHost.ResourcesPath = GameResources;
		base.Dispose();
	}

	// Loads a level: what the scene holds is then built by the test, as the level's objects.
	protected static void Level(int level)
	{
		UIManager.inAppIDAll = "all";   // as the boot scene's UIManager.Awake leaves it
		Application.LoadLevel(level);
		EngineHost.Frame();
		AnalyticsOff();
	}

	// The UI Root of a scene: its controller and the components the controller reads on it.
	protected static GameObject SceneRoot(Type controller)
	{
		GameObject root = Make("UI Root", typeof(UIRoot), typeof(AnalyticsTimerItem), typeof(AudioSource));
		root.GetComponent<AnalyticsTimerItem>().timeLimits = new int[0];
		root.AddComponent(controller);
		return root;
	}

	// An object under a parent (null: none), given its place before its components wake, as a saved scene does.
	protected static GameObject Put(GameObject parent, string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	// A sprite widget showing the named picture.
	protected static UI2DSprite Drawn(GameObject parent, string name, string picture)
	{
		UI2DSprite s = Put(parent, name, typeof(UI2DSprite)).GetComponent<UI2DSprite>();
		s.sprite2D = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
		s.sprite2D.name = picture;
		return s;
	}

	// The game's resources are read from a copy of them with these pictures added (blank PNG files).
	protected static void Art(params string[] paths)
	{
		string dir = Path.Combine(EngineHost.PersistentDataPath, "Resources");
		byte[] png = new Texture2D(4, 2).EncodeToPNG();
		foreach (string f in Directory.GetFiles(GameResources, "*", SearchOption.AllDirectories))
			Write(Path.Combine(dir, Path.GetRelativePath(GameResources, f)), File.ReadAllBytes(f));
		foreach (string p in paths) Write(Path.Combine(dir, p + ".png"), png);
		EngineHost.ResourcesPath = dir;
	}

	static void Write(string file, byte[] bytes)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllBytes(file, bytes);
	}
}

/// <summary>The mother and the baby take the colours of the mother chosen at home.</summary>
public class RecolourTests : SceneTest
{
	[Fact]
	public void TheChosenMotherIsRecolouredWhenHerSceneStarts()
	{
		MotherRecolouredAtStart(3, "negra_scn2");   // activities (as medical care): the scene's own mother, from the care folder
	}

	[Fact]
	public void TheFinalSceneMakesTheMotherFromTheBlondePrefabAndRecoloursHerFromThePlainFolder()
	{
		MotherRecolouredAtStart(6, "negra");
	}

	static void MotherRecolouredAtStart(int level, string folder)
	{
		Art("Sprites/" + folder + "/madre_negra_brazo");
		UIManager.selectedMom = "Negra";
		Level(level);
		GameObject mom = new GameObject("Rubia");
		if (level == 6) EngineHost.RegisterPrefab("Rubia_Scene5", mom);
		mom.AddComponent<UIAnchor>();
		mom.tag = "Madre";
		Drawn(mom, "brazo", "madre_rubia_brazo");
		Drawn(mom, "sombra", "sombra");
		Put(mom, "vacio", typeof(UI2DSprite));
		GameObject root = SceneRoot(level == 3 ? typeof(UIRootScene3) : typeof(UIRootScene6));
		if (level == 3) mom.transform.SetParent(root.transform, false);
		Put(root, "foto").tag = "panel_foto";
		EngineHost.Frame();

		GameObject shown = GameObject.FindWithTag("Madre");
		Assert.Equal("Madre", shown.name);
		UI2DSprite arm = shown.transform.Find("brazo").GetComponent<UI2DSprite>();
		Assert.Equal("madre_negra_brazo", arm.sprite2D.name);
		Assert.Equal("sombra", shown.transform.Find("sombra").GetComponent<UI2DSprite>().sprite2D.name);
	}

	[Theory]
	[InlineData("Pelirroja", false, "bebe_nino_pelirrojo_cuerpo", "cara_pelirrojo_llora", "bebe_panal")]
	[InlineData("Negra", true, "bebe_negro_cuerpo", "cara_negro_llora", "bebe_panal_nina")]
	public void TheBabyTakesTheMothersHairAndAGirlHerOwnArt(string mother, bool girl, string body, string face, string nappy)
	{
		Art("Sprites/bebes/bebe_nino_pelirrojo_cuerpo", "Sprites/bebes/ojos_nino_pelirrojo", "Sprites/bebes/cara_pelirrojo_llora",
			"Sprites/bebes/bebe_negro_cuerpo", "Sprites/bebes/ojos_negro");
		UIManager.selectedMom = mother;
		UIManager.isNina = girl;
		Level(4);
		GameObject babe = Put(null, "bebe_Rubia");
		babe.tag = "bebe";
		GameObject nino = Put(babe, "nino_negro", typeof(Animator));
		nino.tag = "nino_negro";
		UI2DSprite cuerpo = Drawn(nino, "cuerpo", "bebe_nino_negro_cuerpo");
		GameObject head = Put(nino, "cabeza");
		UI2DSprite llora = Drawn(Put(head, "caras"), "llora", "cara_negro_llora");
		llora.gameObject.SetActive(false);
		Put(head, "boca");
		GameObject eyes = Put(head, "ojos");
		Drawn(eyes, "ojos_parpadeo", "ojos_nino_negro");
		Drawn(eyes, "ojos_normales", "ojos_nino_negro").gameObject.tag = "ojos_normales";
		GameObject panal = Put(null, "panal", typeof(ManagerPanal));
		panal.tag = "panal";
		UI2DSprite panalSprite = Drawn(panal, "panal", "bebe_panal");
		GameObject root = Make("UI Root", typeof(UIRoot), typeof(AnalyticsTimerItem));
		Put(Put(root, "menu"), "Panel_Clipping");
		Put(root, "slides");
		Put(root, "globos");
		root.SetActive(false);
		UIRootScene4 scene = root.AddComponent<UIRootScene4>();
		scene.menuLateral = root.transform.Find("menu").gameObject;
		scene.flechaDer = Put(root, "der", typeof(BoxCollider));
		scene.flechaIzq = Put(root, "izq", typeof(BoxCollider));
		root.SetActive(true);
		EngineHost.Frame();

		Assert.Equal("bebe", babe.name);
		Assert.Equal(body, cuerpo.sprite2D.name);
		Assert.Equal(face, llora.sprite2D.name);   // the faces not shown yet too
		Assert.Equal(nappy, panalSprite.sprite2D.name);
	}

	[Fact]
	public void TowelRubsTousleTheBabysHairUpToThreeAndEachCombStrokeTidiesOne()
	{
		Art("Sprites/bebes/pelo_rubio1", "Sprites/bebes/pelo_rubio2", "Sprites/bebes/pelo_rubio3");
		Put(null, "bebe", typeof(Animator)).tag = "nino_negro";
		UI2DSprite hair = Drawn(null, "pelo", "pelo_rubio1");
		hair.gameObject.tag = "pelo";
		hair.alpha = 0f;
		hair.gameObject.AddComponent<BoxCollider>();
		hair.gameObject.AddComponent<ManagerPelo>();
		GameObject towel = Put(null, "toalla", typeof(AudioSource), typeof(ManagerToalla));
		GameObject comb = Put(null, "peine", typeof(ManagerPeine));
		Collision onHair = new Collision(hair.GetComponent<Collider>());

		for (int i = 0; i < 4; i++) towel.SendMessage("OnCollisionEnter", onHair);
		Assert.Equal("pelo_rubio3", hair.sprite2D.name);
		Assert.Equal(1f, hair.alpha);
		comb.SendMessage("OnCollisionEnter", onHair);
		comb.SendMessage("OnCollisionEnter", onHair);
		Assert.Equal("pelo_rubio1", hair.sprite2D.name);
		Assert.Equal(1f, hair.alpha);
		comb.SendMessage("OnCollisionEnter", onHair);
		Assert.Equal(0f, hair.alpha);
	}
}
