/*
 * Handles scene navigation and per-scene setup for an NGUI-based game, along with sound toggling,
 * pop-ups and purchase unlocks. goNextScene, goPrevScene and goToScene record the direction and
 * the leaving scene in Singleton, show a loading overlay, detach or destroy the mother object
 * around scenes 5 and 6, and then load the target level. startedScene reads the loaded level index
 * and prepares the mother or baby. It does this by swapping each sprite whose name holds a default
 * colour token for the variant picked by selectedMom. Static fields such as selectedMom, isNina,
 * currentSceneMami and nextScrollPageInBabyCare keep their values across level loads. Purchases
 * are stored as PlayerPrefs integers keyed by product id, where 1 means bought.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIManager : MonoBehaviour
{
	/// <summary>
	/// Set to true by showPopMenu once the menu prefab has been added.
	/// </summary>
	public bool menuPopActivo;
	/// <summary>
	/// Hidden by showPopMenu on screens whose scaled height is below 2050.
	/// </summary>
	public GameObject activador;
	/// <summary>
	/// Compared against "Rubia", "Pelirroja" and "Negra"; any other value leaves the default blonde
	/// art and sends no character analytics.
	/// </summary>
	public static string selectedMom;
	protected int nextScene;
	protected static float delay = -1f;
	/// <summary>
	/// goToScene sets this to 0, 1 or 2 when choosing a baby page; goPrevScene sets it to 2 when
	/// leaving scene 5.
	/// </summary>
	protected static int nextScrollPageInBabyCare = -1;
	protected GameObject Mom;
	protected GameObject Babe;
	protected GameObject Room;
	protected GameObject btnMenu;

	public static bool isNina;

	public static string inAppIDAll;
	public static List<IAPProduct> productsList = new List<IAPProduct>();

    /// <summary>
    /// Product ids grouped by wardrobe; checkWardrobesPayments sets a group flag once every id in a
    /// group is paid.
    /// </summary>
    public List<string> childrenWardrobe = new List<string>();
    public List<string> girlWardobre = new List<string>();
    public List<string> pregnantWardrobe = new List<string>();

    protected string pathImage;
    private Sprite new2dSprite;
    private bool showingBanner;
    private Camera MainCamera;

    public string bannerMNB2url;
	public PopUpPrincipal popUpScript;
	protected GameObject popUpPrin;
	/// <summary>
	/// Sub-page within scene 2, either 0 or 1; scene-2 navigation steps through it before loading
	/// another level.
	/// </summary>
	public static int currentSceneMami;
	private bool isSoundActive = false;
	public static int previousScene;

	void Awake()
	{
		// On first run, sound defaults to on and the key is stored, so later GetInt reads return 1
		// instead of the missing-key 0.
		if(!PlayerPrefs.HasKey("isSoundActive")){
            PlayerPrefs.SetInt("isSoundActive", 1);
			isSoundActive = true;
		}else{
			isSoundActive = PlayerPrefs.GetInt("isSoundActive") == 1 ? true : false;
		}

		inAppIDAll = "com.elvetec.mynewbaby.allappwithoutads";
		nextScene = 0;
	}

	void  OnEnable()
	{
		if (Application.loadedLevel > 0)
		{
			// Scales the UI root so the width always maps to 1536 units; a 1080x1920 screen gives
			// 1920*1536/1080 = 2730 as manualHeight. Level 0 is skipped.
			float height = Screen.height * 1536 / Screen.width;
			GetComponent<UIRoot>().manualHeight = (int)height;
		}
		// Runs after Awake on the same object, so the sound key already exists when setSound reads
		// it.
		setSound();
		AnalyticsManager.GetInstance();
		SingletonGameObject<ManagerAdvertisements>.Instance.init();
	}

	void OnDisable(){}

	public void showPopMenu()
	{
		menuPopActivo = true;
		GameObject prefab = Resources.Load("MenuPop_Android") as GameObject;
		GameObject parent = GameObject.Find("UI Root");
		prefab = NGUITools.AddChild(parent, prefab);

		// Same integer formula as OnEnable; a 1536x2048 screen gives 2048, which is below 2050 and
		// takes the squarer-screen layout.
		int height = Screen.height * 1536 / Screen.width;

		if (height < 2050)
		{
			GameObject go = GameObject.Find("pop");
			Debug.Log("ENTRA EN MODO IPAD");

			float newX;
			// Shrinks the pop-up by 12% on each axis, so a scale of 1 becomes 0.88, and then moves
			// it to a fixed position.
			float newY = go.transform.localScale.y * 12 / 100;
			newX = go.transform.localScale.x * 12 / 100;
			go.transform.localScale -= new Vector3(newX, newY, 0);
			go.transform.localPosition = new Vector3(-73, 120, 0);

			if(activador != null){
			    activador.SetActive(false);
			}
		}
	}

	public void goNextScene()
	{
		Singleton.GetInstance().isPrev = false;

		int scene = Application.loadedLevel;
		Singleton.GetInstance().prevScene = scene;

		// Scene 2 holds two sub-pages; moving forward from page 0 only switches page and resets
		// the camera through UIRootScene2, with no level load.
		if (scene == 2)
		{
			if (currentSceneMami < 1)
			{
				currentSceneMami ++;
				UIRootScene2 root = this.gameObject.GetComponent<UIRootScene2>();
				root.ajustarPosicionConFlechas();
				root.hideAll();
				root.setStatusCamera(0);
				return;
			}
		}

		// finishedNextScene must run before LoadLevel, because it checks that loadedLevel is still
		// the scene being left.
		showLodingView();

		nextScene = scene + 1;
		finishedNextScene();

		Resources.UnloadUnusedAssets();
		// Only the forward path updates previousScene.
		previousScene = scene;
		Application.LoadLevel(nextScene);
	}

	public void goPrevScene()
	{
		Singleton.GetInstance().isPrev = true;

		int scene = Application.loadedLevel;
		Singleton.GetInstance().prevScene = scene;

		if (scene == 2)
		{
			// Mirrors goNextScene: from page 1 of scene 2, going back returns to page 0 without
			// loading a level.
			if (currentSceneMami > 0)
			{
				currentSceneMami --;
				UIRootScene2 root = this.gameObject.GetComponent<UIRootScene2>();
				root.ajustarPosicionConFlechas();
				root.hideAll();
				root.setStatusCamera(0);
				return;
			}
		}
		else if(scene == 5)
		{
			// Going back from scene 5 lands on scene 4 with the scroll page preset to 2.
			nextScrollPageInBabyCare = 2;
		}

		showLodingView();

		nextScene = scene - 1;
		finishedPrevScene();

		Resources.UnloadUnusedAssets();
		Application.LoadLevel(nextScene);
	}

	public virtual void goToScene(GameObject go)
	{
		int scene = Application.loadedLevel;
		Singleton.GetInstance () .isPrev = false;

		Singleton.GetInstance () .prevScene = scene;
		// A name with no case leaves nextScene as it was: 0 from Awake, or the last target set.
		switch (go.name)
		{
		case "cuidados":
			nextScene = 2;
			currentSceneMami = 0;
			break;
		case "actividades":
			nextScene = 3;
			break;
		case "bebes1":
			nextScene = 4;
			nextScrollPageInBabyCare = 0;
			break;
		case "bebes2":
			nextScene = 4;
			nextScrollPageInBabyCare = 1;
			break;
		case "bebes3":
			nextScene = 4;
			nextScrollPageInBabyCare = 2;
			break;
		case "vestir":
			nextScene = 5;
			break;
		case "final":
			nextScene = 6;
			break;
		}

		// For example, choosing "cuidados" from scene 5 gives 5 > 2, so the backward path runs,
		// and checkMothersDestruction(5, 2) destroys the mothers.
		if (scene > nextScene)
		{
			Singleton.GetInstance () .isPrev = true;
			Singleton.GetInstance () .prevScene = scene;
			finishedPrevScene();
		}
		else if (scene < nextScene)
		{
			finishedNextScene();
		}
		checkMothersDestruction(scene, nextScene);

		// Choosing the current scene loads nothing and only closes the main pop-up through
		// touchCancel.
		if (scene != nextScene)
		{
			showLodingView();

			Resources.UnloadUnusedAssets();
			
			Application.LoadLevel(nextScene);
		}
		else
		{
			popUpPrin = GameObject.FindGameObjectWithTag("popUpPrincipal");
			popUpScript = popUpPrin.GetComponent<PopUpPrincipal>();
			popUpScript.touchCancel();
		}
	}

	/// <summary>
	/// Marks 7 as the leaving scene and loads level 3 directly.
	/// </summary>
	public void exitSceneOvillo()
	{
		showLodingView();
		Singleton.GetInstance().isPrev = true;
		Singleton.GetInstance().prevScene = 7;
		finishedPrevScene();
		Application.LoadLevel(3);
	}

	public void startedScene()
	{
		SingletonGameObject<ManagerAdvertisements>.Instance.checkAdsBanner(Application.loadedLevel);
		SingletonGameObject<ManagerAdvertisements>.Instance.checkAdsIntersital(Application.loadedLevel);
		SingletonGameObject<ManagerPayment>.Instance.initPagos();

		// Level 1 is tracked as home; every other level is tracked by selected character.
		if(Application.loadedLevel == 1){
			AnalyticsManager.GetInstance().TrackPlayInScene(AnalyticsCharacterType.HOME);
		}else{
			switch (selectedMom)
			{
			case "Rubia":
				AnalyticsManager.GetInstance().TrackPlayInScene(AnalyticsCharacterType.PENNY);
				break;
			case "Pelirroja":
				AnalyticsManager.GetInstance().TrackPlayInScene(AnalyticsCharacterType.ALISON);
				break;
			case "Negra":
				AnalyticsManager.GetInstance().TrackPlayInScene(AnalyticsCharacterType.CLAIRE);
				break;
			}
		}

        int scene = Application.loadedLevel;
		switch (scene)
		{
        case 0: break;
		case 1:
			// The integer Random.Range excludes its maximum, so this gives 0 or 1, making a girl
			// baby a 50% chance.
			isNina = UnityEngine.Random.Range(0, 2) == 1;
			break;
		case 2:
			prepareMom();

			break;
		case 3:
			prepareMom();
			// Starts scene 3 with currentSceneMami at 1, so a later return to scene 2 arrives on
			// its second page and steps back through page 0.
			currentSceneMami = 1;

			break;
		case 4:
			StartCoroutine("prepareBabe");
			
			break;
		case 5:
			// Scenes 5 and 6 reuse a mother already tagged Madre; a new one is created only when
			// none is found.
			Mom = GameObject.FindWithTag("Madre");
			if (Mom == null)
			{
				instantiateMomSelectedScene5();
			}
			
			positionMomSelected();
			
			break;
		case 6:
			Mom = GameObject.FindWithTag("Madre");
			if(Mom == null)
			{
				instantiateMomSelectedScene5();
			}
			
			positionMomFinal();
			
			break;
		case 7:
			changeSpritesOvillo();
			break;
		default:
			break;
		}
	}

	private void changeSpritesOvillo()
	{
		// Blonde is the default art, so only the other two choices need swapping.
		string color = "rubia";
		
		if(selectedMom == "Negra")
		{
			color = "negra";
		}
		else if(selectedMom == "Pelirroja")
		{
			color = "pelirroja";
		}
		
		if(color !="rubia")
		{

			// BKG
			UI2DSprite sprite = GameObject.Find("Bkg").GetComponent<UI2DSprite>();
			string name = sprite.sprite2D.name;
			
			// Sprite names carry the colour token, so a name such as fondo_rubia becomes
			// fondo_negra and is loaded from Sprites.
			string newName = name.Replace("rubia", color);
			new2dSprite = Resources.Load<Sprite>("Sprites/"+newName);
			
			// The old sprite and texture are released before the new sprite is assigned, which
			// keeps only one variant loaded.
			Resources.UnloadAsset(sprite.sprite2D);
			Resources.UnloadAsset(sprite.mainTexture);
			
			sprite.sprite2D = new2dSprite;

			GameObject manos = GameObject.FindWithTag("Manos");
			UI2DSprite[] sprits = manos.GetComponentsInChildren<UI2DSprite>();
			for(int i = 0; i <sprits.Length; i ++) {
				if(sprits[i].sprite2D != null) {
					name = sprits[i].sprite2D.name;
					if(name.Contains("rubia")) {
						newName = name.Replace("rubia", color);
						new2dSprite = Resources.Load<Sprite>("Sprites/tejer_manos_aguja/"+newName);

						Resources.UnloadAsset(sprits[i].sprite2D);
						Resources.UnloadAsset(sprits[i].mainTexture);
						sprits[i].sprite2D = new2dSprite;
					}
				}
			}
		}
	}

	/// <summary>
	/// Requires an object tagged Madre in the loaded scene; it is renamed and then recoloured using
	/// the scene-2 sprite folders.
	/// </summary>
	private void prepareMom()
	{
		Mom = GameObject.FindWithTag("Madre");
		Mom.name = "Madre";
			
		if (selectedMom == "Negra")
		{
			changeSpritesMomWithoutSpritesheet("negra", true);
		}
		else if (selectedMom == "Pelirroja")
		{
			changeSpritesMomWithoutSpritesheet("pelirroja", true);
		}
	}

	public IEnumerator prepareBabe()
	{
		if(selectedMom != "")
		{
			Babe = GameObject.FindGameObjectWithTag("bebe");
		
			// Runs before the colour swap, so the girl sprites loaded here still contain "negro"
			// and are recoloured by changeSpritesBaby.
			if (isNina)
			{
				changeSpriteNina ();
			}
			
			// The baby art defaults to the "negro" variant, so a Negra mother keeps it and only
			// Rubia and Pelirroja need swapping.
			if (selectedMom == "Rubia") {
				changeSpritesBaby ("rubio");
			} else if (selectedMom == "Pelirroja") {
				changeSpritesBaby ("pelirrojo");
			}
			
			Babe.name = "bebe";
			//renaming bebe to uncoupling it from his mom
			//so the mom can be destroyed independently
			
			Invoke("delayBabe", 4.0f);

			yield return null;
		}
	}

	/// <summary>
	/// Relies on Babe having been set by prepareBabe. Dropping the "_nino_" token maps each boy
	/// sprite to its girl version; for example, ojos_nino_negro becomes ojos_negro.
	/// </summary>
	private void changeSpriteNina()
	{
		// PANAL BEBÉ
		UI2DSprite spriteBebe = GameObject.FindWithTag("panal").transform.FindChild("panal").transform.GetComponent<UI2DSprite>();
		new2dSprite = Resources.Load<Sprite>("Sprites/bebes/bebe_panal_nina");
		Resources.UnloadAsset(spriteBebe.sprite2D);
		Resources.UnloadAsset(spriteBebe.mainTexture);
		spriteBebe.sprite2D = new2dSprite;
		spriteBebe.MakePixelPerfect();

		// OJOS NORMALES
		spriteBebe = GameObject.FindWithTag("ojos_normales").transform.GetComponent<UI2DSprite>();
		new2dSprite = Resources.Load<Sprite>("Sprites/bebes/"+ spriteBebe.sprite2D.name.Replace("_nino_", "_"));
		Resources.UnloadAsset(spriteBebe.sprite2D);
		Resources.UnloadAsset(spriteBebe.mainTexture);
		spriteBebe.sprite2D = new2dSprite;
		spriteBebe.MakePixelPerfect();
		
		// OJOS PARPADEO
		spriteBebe = Babe.transform.FindChild("nino_negro/cabeza/ojos/ojos_parpadeo").GetComponent<UI2DSprite>();
		new2dSprite = Resources.Load<Sprite>("Sprites/bebes/"+ spriteBebe.sprite2D.name.Replace("_nino_", "_"));
		Resources.UnloadAsset(spriteBebe.sprite2D);
		Resources.UnloadAsset(spriteBebe.mainTexture);
		spriteBebe.sprite2D = new2dSprite;
		spriteBebe.MakePixelPerfect();
		
		// BUFANDA
		spriteBebe = Babe.transform.FindChild("nino_negro/cuerpo").GetComponent<UI2DSprite>();
		new2dSprite = Resources.Load<Sprite>("Sprites/bebes/"+ spriteBebe.sprite2D.name.Replace("_nino_", "_"));
		Resources.UnloadAsset(spriteBebe.sprite2D);
		Resources.UnloadAsset(spriteBebe.mainTexture);
		spriteBebe.sprite2D = new2dSprite;
		spriteBebe.MakePixelPerfect();
	}

	
	/// <summary>
	/// Places the mother under UI Root at unit scale so the scene-5 layout anchors it with
	/// MainCamera.
	/// </summary>
	private void positionMomSelected()
	{
		Mom = GameObject.FindWithTag("Madre");

		GameObject root = GameObject.Find("UI Root");
		Mom.transform.parent = root.transform;
		
		if (Mom != null)
		{
			Mom.GetComponent<UIAnchor>().uiCamera = MainCamera;
			Mom.transform.localScale = Vector3.one;
		}
	}
	
	private void positionMomFinal()
	{
		Mom = GameObject.FindWithTag("Madre");
		
		if (Mom != null)
		{
			Mom.GetComponent<UIAnchor>().uiCamera = MainCamera;
			Mom.transform.parent = GameObject.FindWithTag("panel_foto").transform;
			Mom.transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Centres the baby horizontally and moves the room under ZonaHabitacion at its origin.
	/// </summary>
	private void positionBabeSelected()
	{
		Babe = GameObject.FindWithTag("bebe");
		Room = GameObject.FindWithTag("room");
		if (Babe != null)
		{
			Vector3 pos = Babe.transform.localPosition;
			pos.x = 0;
			Babe.transform.localPosition = pos;
		}
		if (Room != null)
		{
			Room.transform.parent = GameObject.Find("ZonaHabitacion").transform;
			Room.transform.localPosition = Vector3.zero;
		}
	}

	/// <summary>
	/// When leaving scene 5 forwards, the mother is detached from its parent; scene 6 then looks
	/// for an existing Madre before creating one.
	/// </summary>
	public void finishedNextScene()
	{
		if (Application.loadedLevel == 5)
		{
			if (Mom != null)
			{
				Mom.transform.parent = null;
			}
		}
	}

	public void finishedPrevScene()
	{
		// When leaving scene 6 backwards, the mother is detached the same way and its anchor
		// camera is reset.
		if (Application.loadedLevel == 6)
		{
			if (Mom != null)
			{
				Mom.transform.parent = null;
				Mom.GetComponent<UIAnchor>().uiCamera = MainCamera;
			}
		}
	}

	public void loadSceneOvillo()
	{
		showLodingView();
        Application.LoadLevel("Scene3bActividadesPremama");
	}

	public void instantiateMomSelectedScene5()
	{
		// The blonde scene-5 prefab is always the one instantiated, then recoloured. An empty
		// selectedMom skips this, so Mom keeps whatever it last referenced.
		if (selectedMom != "")
		{
			
			Mom = Resources.Load("Rubia_Scene5") as GameObject;
			
			
			GameObject root = GameObject.Find("UI Root");
			Mom = NGUITools.AddChild(root, Mom);
			
			if (selectedMom == "Negra")
			{
				changeSpritesMomWithoutSpritesheet("negra", false);
			}
			else if (selectedMom == "Pelirroja")
			{
				changeSpritesMomWithoutSpritesheet("pelirroja", false);
			}
			
			Mom.name = "Madre";
		}
		
		
		// Shifts the anchor left by a tenth of the relative screen space.
		Mom.GetComponent<UIAnchor>().relativeOffset = new Vector2(-0.1f, 0);
		Mom.GetComponent<UIAnchor>().uiCamera = MainCamera;
	}

	public void playAnim(GameObject go)
	{
	}

	private void changeSpritesMomWithoutSpritesheet(string newMom, bool isScene2)
	{
		UI2DSprite[] sprites = Mom.GetComponentsInChildren<UI2DSprite>();
		
		for(int i = 0; i <sprites.Length; i ++)
		{
			if(sprites[i].sprite2D != null)
			{
				string name = sprites[i].sprite2D.name;
				if(name.Contains("rubia"))
				{
					string newName = name.Replace("rubia", newMom);
					string path = string.Empty;
					
					// isScene2 picks the folder; for Negra, a sprite lands in Sprites/negra_scn2
					// for scene 2 and in Sprites/negra otherwise.
					if(isScene2)
					{
						path = "Sprites/"+newMom+"_scn2/"+newName;
					}
					else
					{
						path = "Sprites/"+newMom+"/"+newName;
					}

					new2dSprite = Resources.Load<Sprite>(path);
					
					Resources.UnloadAsset(sprites[i].sprite2D);
					Resources.UnloadAsset(sprites[i].mainTexture);
					sprites[i].sprite2D = new2dSprite;
					sprites[i].MakePixelPerfect();
				}
			}
		}
	}

	private void changeSpritesBaby(string newMom)
	{
		// GetComponentsInChildren without an argument returns only active components, so the
		// inactive face, mouth and eye children are handled separately below.
		UI2DSprite[] sprites = Babe.GetComponentsInChildren<UI2DSprite>();
		
		for(int i = 0; i <sprites.Length; i ++)
		{
			string name = sprites[i].sprite2D.name;
			if(name.Contains("negro"))
			{
				string newName = name.Replace("negro", newMom);
				new2dSprite = Resources.Load<Sprite>("Sprites/bebes/"+newName);
				
				Resources.UnloadAsset(sprites[i].sprite2D);
				Resources.UnloadAsset(sprites[i].mainTexture);
				sprites[i].sprite2D = new2dSprite;
				sprites[i].MakePixelPerfect();
			}
		}

		// obtenemos los sprites no activos
		changeInactiveSprites (Babe.transform.FindChild ("nino_negro/cabeza/caras").gameObject, newMom);
		changeInactiveSprites (Babe.transform.FindChild ("nino_negro/cabeza/boca").gameObject, newMom);
		changeInactiveSprites (Babe.transform.FindChild ("nino_negro/cabeza/ojos").gameObject, newMom);
	}

	/// <summary>
	/// Walks the direct children of go whether they are active or not, applying the same "negro" to
	/// colour swap as changeSpritesBaby.
	/// </summary>
	private void changeInactiveSprites(GameObject go, string mom)
	{
		foreach(Transform child in go.transform){
			UI2DSprite childSprite = child.GetComponent<UI2DSprite> ();
			if(childSprite!=null){
				string nameNino = childSprite.sprite2D.name;
				if (nameNino.Contains("negro")) {
					string newNameNino = nameNino.Replace("negro", mom);
					Debug.Log("** "+newNameNino);
					new2dSprite = Resources.Load<Sprite>("Sprites/bebes/"+newNameNino);

					Resources.UnloadAsset(childSprite.sprite2D);
					Resources.UnloadAsset(childSprite.mainTexture);
					childSprite.sprite2D = new2dSprite;
					childSprite.MakePixelPerfect();
				}
			}
		}
	}

	/// <summary>
	/// Called four seconds after prepareBabe through Invoke; it sets the animator flag and places
	/// the baby at y = 100.
	/// </summary>
	public void delayBabe()
	{
		Animator anim = Babe.transform.FindChild("nino_negro").GetComponent<Animator>();
		anim.SetBool("bebeInstantiated", true);
		
		Vector3 pos = Vector3.zero;
		pos.y = 100.0f;
		Babe.transform.localPosition = pos;
	}

	public void instanciatePopUp(string popUpName, string text)
	{
		var prefabPopUp = Resources.Load(popUpName) as GameObject;
		var parent = GameObject.Find("UI Root");
		prefabPopUp = NGUITools.AddChild(parent, prefabPopUp);
		// The instance is named after the prefab so that other code can find it by name.
		prefabPopUp.name = popUpName;
		
		if(text != null)
		{
			// Passes the text to whichever component on the pop-up handles setText.
			prefabPopUp.SendMessage("setText", text);
		}
	}

	public static void showLodingView()
	{
		var prefabLoadingView = Resources.Load("loadingView") as GameObject;
		var parent = GameObject.Find("UI Root");
		prefabLoadingView = NGUITools.AddChild(parent, prefabLoadingView);
		// The fixed name "loading" is what destroyLoading searches for.
		prefabLoadingView.name = "loading";
	}

	public static void destroyLoading()
	{
		GameObject loading = GameObject.Find("loading");
		GameObject parent = GameObject.Find("UI Root");
		Destroy(loading);
	}

	public bool isSexNina()
	{
		return isNina;
	}

	void btnMoreApp()
	{
	}

	void touchMenu()
	{
		btnMenu = GameObject.FindWithTag("btnMenuGenerico");
		// Flips the animator's "desplegar" bool, so each touch alternates between opening and
		// closing the menu.
		bool isSelected = btnMenu.GetComponent<Animator>().GetBool("desplegar");
		btnMenu.GetComponent<Animator>().SetBool("desplegar", !isSelected);
	}

	void touchShop()
	{
		instanciatePopUp("popUpInfo", "To be defined... ;)");
	}

	private void touchBannerMNB2()
	{
		Debug.Log("++++ touchBannerMNB2 ++++");

		// Without a configured URL, a fixed store link is opened.
		if (string.IsNullOrEmpty(bannerMNB2url))
		{
			Application.OpenURL("https://itunes.apple.com/app/id888641355");
		}
		else
		{
			Application.OpenURL(bannerMNB2url);
		}
	}

    void touchSound()
	{
		Debug.Log("touchSound");
		btnMenu =  GameObject.FindWithTag("popUpPrincipal");
		// The state is read from PlayerPrefs rather than the field, so the toggle stays in step
		// with the stored value.
		isSoundActive = PlayerPrefs.GetInt("isSoundActive") == 1 ? true : false;
		
		if(isSoundActive){
			isSoundActive = false;
			// Hides the "on" icon so that the "off" button beneath it shows; AudioListener.volume
			// mutes all audio.
			btnMenu.transform.FindChild("pop").transform.FindChild("popUp").transform.FindChild("menu").transform.FindChild("MenuRosaArribaRoot").transform.FindChild("MenuRosaArriba").transform.
			FindChild("borde_superior").transform.FindChild("root").transform.FindChild("btn_sonido_off").transform.FindChild("btn_sonido_on").transform.gameObject.SetActive(false);
			
			AudioListener.volume = 0.0f;
			
			PlayerPrefs.SetInt("isSoundActive", 0);
		}else{
			isSoundActive = true;
			btnMenu.transform.FindChild("pop").transform.FindChild("popUp").transform.FindChild("menu").transform.FindChild("MenuRosaArribaRoot").transform.FindChild("MenuRosaArriba").transform.
			FindChild("borde_superior").transform.FindChild("root").transform.FindChild("btn_sonido_off").transform.FindChild("btn_sonido_on").transform.gameObject.SetActive(true);
			
			AudioListener.volume = 1.0f;
			
			PlayerPrefs.SetInt("isSoundActive", 1);
		}
	}

	public void setSound()
	{
		btnMenu =  GameObject.FindWithTag("popUpPrincipal");
		
		// Acts only when sound is stored as off; when it is on, the volume is left untouched.
		if(   PlayerPrefs.GetInt("isSoundActive") == 0   )
		{
			if (btnMenu != null)
			{
				btnMenu.transform.FindChild("pop").transform.FindChild("popUp").transform.FindChild("menu").transform.FindChild("MenuRosaArribaRoot").transform.FindChild("MenuRosaArriba").transform.
					FindChild("borde_superior").transform.FindChild("root").transform.FindChild("btn_sonido_off").transform.FindChild("btn_sonido_on").transform.gameObject.SetActive(false);
			}
			
			AudioListener.volume = 0.0f;
		}
	}

	public void touchHome()
	{
		instanciatePopUp("popUpHome", LocalizationManager.getInstance().GetText("back_home"));
	}

	public void touchRate()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.ralrotro.mynewbaby");
	}

	public virtual void purcharseDone(string purcharseId)
	{
		bool unlockAll = checkWardrobesPayments(purcharseId);
		
		//Check how many bundle Candado scripts are in the scene
		
		LockedButton[] lockedButtons = FindObjectsOfType<LockedButton>();
		for(int i =0; i <lockedButtons.Length ; i ++)
		{
			if(purcharseId == inAppIDAll || purcharseId == lockedButtons[i].GetPayment().bundleId || purcharseId == lockedButtons[i].GetPayment().bundleIdGroup)
			{
    			//Destroy the bundle we have bought
    			Destroy(lockedButtons[i].gameObject);
  			}
		}
    }

	public static string ScreenShotName(int width, int height) 
	{
        // Gives a path such as persistentDataPath/screen_1536x2048_ followed by a timestamp with
        // dashes and underscores, which avoids characters unsuitable for file names.
        return string.Format("{0}/screen_{1}x{2}_{3}.png", 
                                                  Application.persistentDataPath, 
                                                  width, height, 
                                                  System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
    }

	void saveImageToPhotoAlbumSucceededEvent()
	{
		instanciatePopUp("popUpInfo", LocalizationManager.getInstance().GetText("image_saved"));
	}

	void saveImageToPhotoAlbumFailedEvent(string error)
	{
		instanciatePopUp("popUpInfo", LocalizationManager.getInstance().GetText("image_saved_failed"));
	}


	private void checkMothersDestruction(int currentScene, int nextScene)
	{
		// Mothers are kept only when moving between scenes 5 and 6; for example, 5 to 6 keeps
		// them, while 5 to 4 or 6 to 2 destroys them.
		if (currentScene != nextScene)
		{
			if ((currentScene == 5) && (nextScene != 6))
			{
				unloadAllMothers();
			}
			else if ((currentScene == 6) && (nextScene != 5))
			{
				unloadAllMothers();
			}
		}
	}

	
	private void unloadAllMothers()
	{
		// FindGameObjectsWithTag returns an empty array when nothing matches, so the loop then
		// does nothing.
		GameObject[] gos = GameObject.FindGameObjectsWithTag("Madre");
		if(gos != null)
		{
			for(int i = 0; i < gos.Length; i++)
			{
				GameObject go = gos[i];
				if(go != null)
				{
					Destroy(go);
				}
			}
		}
	}

    // ------------------------------------
    // Pagos IAP ANDROID
    // ------------------------------------

   
	public static bool HasBought(string id)
	{
		// A missing key reads as 0, so an id that was never stored counts as not bought.
		if (PlayerPrefs.GetInt(id) == 1)
		{
			return true;
		}
		
		return false;
	}


#region checkProducts

    /// <summary>
    /// Devuelve el producto en funcion del productID
    /// </summary>
    /// <param name="ID">Referencia del producto a buscar</param>
    /// <returns></returns>
	public static IAPProduct GetProduct(string ID){
		// Linear search that returns the first product whose id matches, or null.
		foreach(IAPProduct product in productsList){
			
			if(product.productId == ID){
				return product;
			}

		}
		return null;
	}
	public static void RestorePurchasePrefs(string ID)
	{
		// Marks the id as bought in the same format that HasBought and checkPayment read.
		PlayerPrefs.SetInt(ID, 1);
	}

	public bool checkWardrobesPayments(string id)
	{
		
		// Only the first group containing the id is checked, in the order maternity, then girl,
		// then baby. The group flag is set only when every id in that group reads 1, and the first
		// unpaid id stops the check.
		if(pregnantWardrobe.Contains(id))
		{
			for(int i = 0; i < pregnantWardrobe.Count; i++)
			{
				if(!checkPayment(pregnantWardrobe[i]))
				{
					return false;
				}
			}
			PlayerPrefs.SetInt("com.elvetec.mynewbaby2.maternity.wardrobe", 1);
		}
		else if(girlWardobre.Contains(id))
		{
			for(int i = 0; i < girlWardobre.Count; i++)
			{
				if(!checkPayment(girlWardobre[i]))
				{
					return false;
				}
			}
			PlayerPrefs.SetInt("com.elvetec.mynewbaby2.mommies.wardrobe", 1);
		}
		else if(childrenWardrobe.Contains(id))
		{
			for(int i = 0; i < childrenWardrobe.Count; i++)
			{
				if(!checkPayment(childrenWardrobe[i]))
				{
					return false;
				}
			}
			PlayerPrefs.SetInt("com.elvetec.mynewbaby2.baby.wardrobe", 1);
		}
		return false;
	}
	public bool checkPayment(string id)
	{
		if(PlayerPrefs.GetInt(id) == 1)
		{
			return true;
		}
		return false;
	}
#endregion
}
