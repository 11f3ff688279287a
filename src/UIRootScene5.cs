/*
 * Drives the scene's menus: a mother bar, a baby bar and a side panel that slides in with the
 * garments of the chosen category. touchBtnMenu picks the bar from the button's tag, slides the
 * panel out if it is open, and runs changeSubmenu, directly or once the slide ends. changeSubmenu
 * hides the previous category's list, shows the new one filtered by the garments from Singleton
 * and slides the panel back in. Escape loads level 1, and the analytics timer runs from Start to
 * OnDisable.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIRootScene5 : UIManager {
	
	public MenuOneSelected menuBebe;
	public MenuOneSelected menuMama;

	public GameObject menuLateral;

	/// <summary>
	/// The button of the category shown now, and of the one shown before; changeSubmenu uses the
	/// second to hide that category's list again.
	/// </summary>
	GameObject submenuSelected;
	GameObject submenuAnterior;
	
	
	MenuOneSelected menuPushed;
	MenuOneSelected otherMenu;
	GameObject panel_Clipping;
	/// <summary>
	/// True while the side panel is slid in at x 610.
	/// </summary>
	bool isOpen;

	public GameObject defaultBotonBebe;
	public GameObject defaultBotonMama;

	public List<Singleton.TPrenda> list = new List<Singleton.TPrenda>();
	
	void Awake()
	{
		isOpen = false;
		panel_Clipping = menuLateral.transform.FindChild("Panel_Clipping").gameObject;

		this.menuPushed = this.menuMama;
		this.otherMenu = this.menuBebe;

		// Opens the mother's first category at load, so the side menu is never empty; the knitted
		// garments are read first, so the ones kept are shown.
		list = Singleton.GetInstance().getWears();
		touchBtnMenu(defaultBotonMama);
	}

	// Use this for initialization
	void Start () 
	{
		Input.multiTouchEnabled = false;
		Debug.Log("Start");
		this.gameObject.GetComponent<AnalyticsTimerItem>().initTimer();
		
		startedScene();
		
		list = Singleton.GetInstance().getWears();
		
		// Only the mother's bar is visible at start, matching the default category opened in
		// Awake.
		this.menuBebe.gameObject.transform.gameObject.SetActive(false);
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Debug.Log("Se ha pulsado la flecha");

			UIManager.showLodingView();

			Application.LoadLevel(1);
		}
	}

	void OnDisable()
	{
		this.gameObject.GetComponent<AnalyticsTimerItem>().endTimer();
	}
	
	public void touchBtnMenu( GameObject btnObject )
	{
		// Category index from the second character of the parent's name minus one, e.g. a parent
		// "b3" gives 2; a non-digit there makes Parse throw.
		int indexBtn = int.Parse( btnObject.transform.parent.gameObject.name.Substring(1,1) ) -1;

		this.changeMenuSelected( btnObject );

		this.submenuSelected = btnObject;

		// Touching the already selected category only refreshes the bars and the panel background.
		if( this.menuPushed.indexSelected != indexBtn )
		{
			if( this.isOpen )
			{
				// An open panel first slides off to x 1000, and changeSubmenu runs from iTween's
				// oncomplete on this object.
				iTween.MoveTo(this.menuLateral, iTween.Hash("x", 1000, "time", 0.5, "oncomplete", "changeSubmenu", "oncompletetarget", this.gameObject, "islocal", true));
				
				this.isOpen = false;
			}
			else
			{
				this.changeSubmenu();
			}

			if( this.otherMenu.indexSelected != -1 )
			{
				this.otherMenu.unselectAll();
			}

			this.menuPushed.selectIndex( indexBtn );
		}
	}
	
	public void changeSubmenu()
	{
		if( this.submenuAnterior != null )
		{
			this.submenuAnterior.collider.enabled = true;
			// changeObjectsLateral toggles the list's visibility, so calling it on the previous
			// button hides its list.
			this.changeObjectsLateral( this.submenuAnterior );
		}
		
		this.submenuAnterior = this.submenuSelected;
		// The shown category's button cannot be pressed again until another category replaces it.
		this.submenuSelected.collider.enabled = false;
		
		this.changeObjectsLateral( this.submenuSelected );
		this.openSubmenuLateral();
	}

	void openSubmenuLateral()
	{
		this.panel_Clipping.GetComponent<UIScrollView>().ResetPosition();
		iTween.MoveTo(this.menuLateral, iTween.Hash("x", 610, "time", 1, "islocal", true));
		
		this.isOpen = true;
	}

	public void touchChangeMenu( GameObject btnObject )
	{

		if( btnObject.tag == "btnMenuMama" && this.menuPushed != this.menuMama)
		{
			this.menuPushed = this.menuMama;
			this.otherMenu = this.menuBebe;
			
			this.touchBtnMenu( defaultBotonMama );
		}
		else if( btnObject.tag == "btnMenuBebe" && this.menuPushed != this.menuBebe)
		{
			this.menuPushed = this.menuBebe;
			this.otherMenu = this.menuMama;
			
			this.touchBtnMenu( defaultBotonBebe );
		}

		// Runs even when the tapped bar was already pushed, showing the pushed bar and hiding the
		// other.
		this.menuPushed.transform.gameObject.SetActive(true);
		this.otherMenu.transform.gameObject.SetActive( false );

		if( this.otherMenu.indexSelected != -1 )
			this.otherMenu.selectIndex(-1);
	}

	void changeObjectsLateral( GameObject changeObject )
	{
		// The list name is that digit plus the side, e.g. a parent "x2" with tag btnMenuMama gives
		// "2_mama".
		string nameType = changeObject.transform.parent.gameObject.name.Substring(1,1)+"_";
		string nameWear = string.Empty;
		string nameColor = string.Empty;
		
		if( changeObject.tag == "btnMenuMama")
		{
			nameType += "mama";
		}
		else
		{
			nameType += "bebe";
		}

		GameObject showObjLateral = panel_Clipping.transform.FindChild( nameType).gameObject;
		showObjLateral.SetActive(!showObjLateral.activeSelf);

		UI2DSprite[] spritesInsideLateral = showObjLateral.GetComponentsInChildren<UI2DSprite>();	
		foreach( UI2DSprite sprite in spritesInsideLateral )
		{
			// A zOcio item stays visible only if the list has a garment with the same wear and
			// color, taken from the second and third name segments, e.g. "zOcio_camiseta_azul"
			// needs camiseta and azul.
			if( sprite.name.Contains("zOcio") )
			{
				nameWear = sprite.name.Split('_')[1];
				nameColor = sprite.name.Split('_')[2];

				if( list.FindIndex( delegate(Singleton.TPrenda t) { return t.wear == nameWear && t.color == nameColor ;} ) == -1  )
					sprite.gameObject.SetActive(false);
			}
		}
		
		// Repositions the grid so that hidden items leave no gaps.
		showObjLateral.GetComponent<UIMyGrid>().Reposition();
	}

	void changeMenuSelected( GameObject objectSelected )
	{
		if( objectSelected.tag == "btnMenuMama")
		{
			this.menuPushed = this.menuMama;
			this.otherMenu = this.menuBebe;
			
			Sprite sp = Resources.Load<Sprite>("Sprites/menu_lateral_madre");
			this.menuLateral.GetComponent<UI2DSprite>().sprite2D = sp;
		}
		else
		{
			this.menuPushed = this.menuBebe;
			this.otherMenu = this.menuMama;
			
			Sprite sp = Resources.Load<Sprite>("Sprites/menu_lateral_bebe");
			this.menuLateral.GetComponent<UI2DSprite>().sprite2D = sp;
		}
	}
}
