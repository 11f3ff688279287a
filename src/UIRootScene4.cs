/*
 * Runs the baby-care scene's menus and backgrounds. A first sub-scene handles dressing and
 * decorating, and a second, paged sub-scene handles care tasks, where pages 1, 2 and 3 show the
 * room, the bath and the room again. isFirtSubscene and currentScrollPage together pick the active
 * menu, background and analytics timer. The arrow buttons, goToScene and the shared
 * UIManager.nextScrollPageInBabyCare request drive every change. Menus and backgrounds slide with
 * iTween, and several steps finish in callbacks named by string (changeSubmenu, showSecondMenu,
 * disableRoom, destroy), so those methods must keep their names.
 */
using UnityEngine;
using System.Collections;

public class UIRootScene4 : UIManager
{
	public delegate void ChangeZoneDelegate();
	
	public GameObject menuLateral;
	public GameObject menuDecoracion;
	public GameObject menuCuidados;
	public GameObject bathZone;
	public GameObject roomZone;
	public GameObject btn_cunas;
	public GameObject herramientas;
	public GameObject[] juguetes;

	private bool isOpen;
	public bool isFirtSubscene;
	private GameObject submenuSelected;
	private GameObject submenuAnterior;
	private GameObject panel_Clipping;	
	private enum zoneType {RoomZone,BathZone};
	/// <summary>
	/// Tracks which background is on screen so the background switches skip a slide to the zone
	/// already shown.
	/// </summary>
	private zoneType currentZone;
	/// <summary>
	/// Starting x for the room when it enters from the left (firstPosition) or from the right
	/// (secondPosition).
	/// </summary>
	private Vector3 secondPosition;
	private Vector3 firstPosition;
	/// <summary>
	/// True when the room sits left of the bath, which decides the side the room slides out to when
	/// the bath comes in.
	/// </summary>
	private bool isRoomLeftBath;
	/// <summary>
	/// One-based page of the care sub-scene.
	/// </summary>
	public int currentScrollPage = 1;
	public GameObject flechaDer, flechaIzq;
	Animator animatorBebe;
	AnalyticsTimerItem analyticsTI;
	ManagerPanal managerPanal;
	GameObject slides;
	Vector3 startPosScroll = Vector3.zero;
	public bool showTutorial = true;
	public bool cancelTutorial = true;
	/// <summary>
	/// Seconds counted before the scroll tutorial starts.
	/// </summary>
	private float unseg;
	private GameObject globos;
	public MenuOneSelected menuOne;

	void Awake(){	
		isRoomLeftBath = true;
		isFirtSubscene = true;
		currentZone= zoneType.RoomZone;		
		firstPosition = new Vector3(-1600,0,0);
		secondPosition =  new Vector3(1620,0,0);
		analyticsTI = this.gameObject.GetComponent<AnalyticsTimerItem> ();
		panel_Clipping = menuLateral.transform.FindChild("Panel_Clipping").gameObject;
		slides = GameObject.Find("slides");
		// An object named "globos" must exist when this wakes.
		globos = GameObject.Find ("globos").gameObject;
	}

	void Start () {
		// The scene opens in the dress-up sub-scene, so its timer starts here with a single
		// 25-second limit.
		analyticsTI.timeLimits = new int[1]{25};
		analyticsTI.initTimer ("Bebe_DressUp");	
		startedScene ();
		// The arrows stay disabled until the intro ends: at once in the branch below when balloons
		// are skipped, or after appearBebeAfterSeconds(6).
		flechaDer.collider.enabled =false;
		flechaIzq.collider.enabled =false;
		isOpen= false;
		managerPanal = GameObject.FindWithTag("panal").GetComponent<ManagerPanal>();
		animatorBebe =GameObject.FindWithTag("nino_negro").GetComponent<Animator>();
		showTutorial = true;

		// Applies a page request already stored in UIManager.nextScrollPageInBabyCare before the
		// intro runs.
		checkGoToNextPage();
		if(Singleton.GetInstance().NoMoreBalloon){
			destroyGlobos();
			delayBabe();
			flechaDer.collider.enabled =true;
			flechaIzq.collider.enabled =true;
			herramientas.GetComponent<UIScrollView>().cancelTutorial = true;
			btn_cunas.GetComponent<UIButtonMessage>().Send();
		}else{
			// The first run sets the flag so later Starts take the branch above. Balloons go after
			// 10 seconds; the arrows and the crib menu come after 6.
			Singleton.GetInstance().NoMoreBalloon = true;
			Invoke("destroyGlobos",10);
			StartCoroutine(appearBebeAfterSeconds(6));
		}
	}

	void destroyGlobos(){
		if(globos != null){
			Destroy(globos);
		}
	}

	// Update is called once per frame
	void Update () {
		if(!Application.isPlaying){
			return;
		}

		// The tutorial starts once, when unseg is between 1 and 2 seconds; setting unseg to 3
		// keeps it from starting again. After the tutorial clears showTutorial, the next frame
		// springs the scroll back to startPosScroll. The strength uses integer division, so 3
		// pages give 10/3 = 3.
		if(!cancelTutorial){
			if(showTutorial){
				unseg += Time.deltaTime;
				if(unseg>1 && unseg<2){
					StartCoroutine("tutorial");
					unseg = 3;
				}
			}else{
				SpringPosition.Begin(herramientas,startPosScroll,10/herramientas.GetComponent<UIScrollView>().pages);
				cancelTutorial = true;
			}
		}
		// Back or Escape shows the loading view and loads scene index 1.
		if(Input.GetKeyDown(KeyCode.Escape)) // Android or PC Back Button
		{
			Debug.Log("Se ha pulsado la flecha");
			showLodingView();
			Application.LoadLevel(1);
		}
	}
	IEnumerator tutorial(){
		// Waits until the balloons have been destroyed, since a destroyed Unity object compares
		// equal to null.
		while(globos!=null){
			yield return new WaitForSeconds(0.5F);
		}
		startPosScroll = herramientas.transform.localPosition;
		int pages = (herramientas.GetComponent<UIScrollView>().pages);
		// Pages are 1500 units wide. With 3 pages the scroll springs 3000 units left from page 1,
		// or right otherwise, then holds for pages-1 = 2 seconds before the spring-back in Update.
		if(currentScrollPage==1){
			SpringPosition.Begin(herramientas,new Vector3( -((pages-1) * 1500) + herramientas.transform.localPosition.x, herramientas.transform.localPosition.y, 0),10/pages);
		}else{
			SpringPosition.Begin(herramientas,new Vector3( (pages-1) * 1500 + herramientas.transform.localPosition.x, herramientas.transform.localPosition.y, 0),10/pages);
		}
		yield return new WaitForSeconds(pages-1);
		showTutorial = false;
	}

	void OnDisable(){
		// Ends whichever analytics timer is running when the scene goes away.
		analyticsTI.endTimer ();
	}
	
	private void touchMenuInferior(GameObject objectTouched){
		// Side menus belong only to the dress-up sub-scene.
		if(!isFirtSubscene){
			return;
		}
		
		Debug.Log("Entra en el touchMenu");
		submenuSelected = objectTouched;
		if(menuLateral!=null){
			// An open menu slides out first, and changeSubmenu runs when that tween completes; a
			// closed one switches at once.
			if(isOpen){
				hideSubmenu();
			}else{
				changeSubmenu();
			}
		}
		switch(objectTouched.name){
				case "btn_cunas":
				menuOne.selectIndex(0);
					break;
				case "btn_sabanas":
				menuOne.selectIndex(1);
					break;			
				case "btn_suelos":
				menuOne.selectIndex(2);
					break;				
				case "btn_moviles":
				menuOne.selectIndex(3);
					break;
				case "btn_juguetes":
				menuOne.selectIndex(4);
					break;				
		}
	}
	
	private void hideSubmenu(){
		iTween.MoveTo(menuLateral,iTween.Hash("x",1000,"time",1,"oncomplete","changeSubmenu",
		                                      "oncompletetarget",this.gameObject,"islocal",true));
		isOpen = false;
	}
	
	/// <summary>
	/// Needs submenuSelected set by touchMenuInferior. Button names carry a four-character prefix,
	/// so "btn_cunas" shows the "cunas" child under Panel_Clipping. The previous button's content
	/// is toggled off and its collider re-enabled, while the chosen button's collider is disabled.
	/// If the same button comes again, its content is toggled off then on and stays visible.
	/// </summary>
	public void changeSubmenu(){
		Debug.Log ("changeSubmenu");
		if(submenuAnterior != null){
			submenuAnterior.collider.enabled = true;
			changeObjectsLateral(submenuAnterior.name.Substring(4));						
		}
		submenuAnterior = submenuSelected;
		submenuSelected.collider.enabled = false;
		changeObjectsLateral(submenuSelected.name.Substring(4));
		openSubmenuLateral();
	}
	
	private void openSubmenuLateral(){
		menuLateral.SetActive(true);
		// Resets the scroll so the new list starts at its beginning before sliding in to x 578.
		panel_Clipping.GetComponent<UIScrollView>().ResetPosition();
		iTween.MoveTo(menuLateral,iTween.Hash("x",578,"time",1,"islocal",true));
		isOpen = true;
	}
	
	private void changeObjectsLateral(string name){
		GameObject auxObj = panel_Clipping.transform.FindChild (name).gameObject;
		// This toggles, so each content panel must be passed an even number of times to end
		// hidden.
		auxObj.SetActive (!auxObj.activeSelf);
	}	
	
	IEnumerator appearBebeAfterSeconds(float seconds){
		yield return new WaitForSeconds (seconds);
		flechaDer.collider.enabled =true;
		flechaIzq.collider.enabled =true;
		btn_cunas.GetComponent<UIButtonMessage>().Send();
	}

	private void btnNextPressed(){		
		goNextPage ();
	}
	
	private void goNextPage(){
		// From dress-up this enters the care sub-scene, showing the bath if the remembered page is
		// 2. In care, page 1 requests page 2 immediately, and any later page leaves for the next
		// scene.
		if (isFirtSubscene) {
			if(currentScrollPage == 2){
				changeToBathBackground ();
			}
			preparePagedScene ();
		} else {
			if(currentScrollPage==1){
				UIManager.nextScrollPageInBabyCare = 2;
				checkGoToNextPage ();
			}else{
				goNextScene ();
			}
		}	
	}

	void preparePagedScene(){
			// changeToSubScene must run before the flag flips, because it branches on
			// isFirtSubscene to choose which menu to hide and which timer to start.
			changeToSubScene ();
			isFirtSubscene = false;
			animatorBebe.SetBool("isDressUp",false);
	}

	private void btnPrevPressed(){		
		goPrevPage ();
	}

	private void goPrevPage(){
		// Dress-up goes to the previous scene, care page 1 returns to dress-up, and other care
		// pages request page 1.
		if (isFirtSubscene) {
			goPrevScene ();			
		} else {
			if(currentScrollPage == 1){
				goToDressUp();
			}else{
				hideSubmenu();
				menuLateral.SetActive(false);
				UIManager.nextScrollPageInBabyCare = 1;
				checkGoToNextPage ();
			}		
		}
	}

	private void goToDressUp(){
		// If the bath is showing, the room is put at the left and slides in while the bath slides
		// out right.
		if(currentZone == zoneType.BathZone){
			isRoomLeftBath = true;
			roomZone.transform.localPosition = firstPosition;
			iTween.MoveTo(roomZone,iTween.Hash("x",0,"time",1,"islocal",true));
			iTween.MoveTo(bathZone,iTween.Hash("x",1620,"time",1,"islocal",true));
			currentZone = zoneType.RoomZone;
		}
		// Runs with the flag still false, so the dress-up timer restarts, before the flag is set
		// back to true.
		changeToSubScene();
		isFirtSubscene = true;
		animatorBebe.SetBool("isDressUp",true);
		roomZone.SetActive(true);
		btn_cunas.GetComponent<UIButtonMessage>().Send();
	}

	private void tweenOnUpdateCallBackDecoracion(float newValue){
		// Called by iTween on every frame of a ValueTo, moving only the anchor's y offset and
		// keeping x.
		Vector2 newVector = menuDecoracion.GetComponent<UIAnchor>().relativeOffset;
		newVector.y = newValue;
		menuDecoracion.GetComponent<UIAnchor>().relativeOffset = newVector; 
	}
	
	private void tweenOnUpdateCallBackCuidados(float newValue){
		Vector2 newVector = menuCuidados.GetComponent<UIAnchor>().relativeOffset;
		newVector.y = newValue;
		menuCuidados.GetComponent<UIAnchor>().relativeOffset = newVector; 
	}
	
	private void changeToSubScene(){
		Vector2 decoracionOldParam = menuDecoracion.GetComponent<UIAnchor>().relativeOffset;
		Vector2  cuidadosOldParam= menuCuidados.GetComponent<UIAnchor>().relativeOffset;
		// Both branches push the side menu to x 1098 and slide the current sub-scene's menu to
		// offset -1. When that finishes, showSecondMenu brings in the other menu. Entering care
		// starts the "Bebe_Cuidados" timer with limits 10 and 40.
		if(isFirtSubscene){
			iTween.MoveTo(menuLateral,iTween.Hash("x",1098,"time",1,"islocal",true));
			iTween.ValueTo(menuDecoracion,iTween.Hash("from",decoracionOldParam.y,"to",-1,"time",0.5f,
			                                         "onupdatetarget",this.gameObject,"onupdate","tweenOnUpdateCallBackDecoracion",
			                                         "oncomplete","showSecondMenu","oncompletetarget",this.gameObject));

				analyticsTI.endTimer();
				analyticsTI.timeLimits = new int[2]{10,40};
				analyticsTI.initTimer ("Bebe_Cuidados");
		}else{
			iTween.MoveTo(menuLateral,iTween.Hash("x",1098,"time",1,"islocal",true));
			iTween.ValueTo(menuCuidados,iTween.Hash("from",cuidadosOldParam.y,"to",-1,"time",0.5f,
			                                        "onupdatetarget",this.gameObject,"onupdate","tweenOnUpdateCallBackCuidados",
			                                        "oncomplete","showSecondMenu","oncompletetarget",this.gameObject));
				analyticsTI.endTimer();
				analyticsTI.timeLimits = new int[1]{25};
				analyticsTI.initTimer ("Bebe_DressUp");
		}
	}
	
	private void showSecondMenu(){
		Vector2 decoracionOldParam = menuDecoracion.GetComponent<UIAnchor>().relativeOffset;
		Vector2 cuidadosOldParam = menuCuidados.GetComponent<UIAnchor>().relativeOffset;
		// Runs after the flag has flipped, so it slides in the menu of the sub-scene now active,
		// back to offset 0.
		if(!isFirtSubscene){
			iTween.ValueTo(menuCuidados,iTween.Hash("from",cuidadosOldParam.y,"to",0,"time",0.5f,
			                                        "onupdatetarget",this.gameObject,"onupdate","tweenOnUpdateCallBackCuidados"));
		}else{
			iTween.ValueTo(menuDecoracion,iTween.Hash("from",decoracionOldParam.y,"to",0,"time",0.5f,
			                                          "onupdatetarget",this.gameObject,"onupdate","tweenOnUpdateCallBackDecoracion"));
		}
		// Arms the Update tutorial the first time the second menu appears.
		if(showTutorial){
			cancelTutorial = false;
		}
	}	
	
	private void changeToBathBackground(){
		// Toy panels drop to depth 5 during the switch and rise to 10 after 0.1 seconds.
		moveJuguetesBackInZ ();
		if(currentZone != zoneType.BathZone){
			
			if(isRoomLeftBath){
				iTween.MoveTo(bathZone,iTween.Hash("x",0,"time",1,"islocal",true));
				iTween.MoveTo(roomZone,iTween.Hash("x",-1600,"time",1,"islocal",true));
			}else{
				iTween.MoveTo(bathZone,iTween.Hash("x",0,"time",1,"islocal",true));	
				iTween.MoveTo(roomZone,iTween.Hash("x",1620,"time",1,"islocal",true));
			}
			bathZone.SetActive(true);
			// The room is deactivated after 0.1 seconds, well before its 1-second slide would end.
			Invoke("disableRoom",0.1f);
			Invoke ("moveJuguetesForwardInZ",0.1f);
			currentZone = zoneType.BathZone;
		}
	}
	
	private void changeToRoomBackground(){
		moveJuguetesBackInZ ();
		if(currentZone != zoneType.RoomZone){
			// The bath leaves to the right (1620) on page 1 and to the left (-1624) on page 3.
			if(currentScrollPage == 1){
				iTween.MoveTo(roomZone,iTween.Hash("x",0,"time",1,"islocal",true));
				iTween.MoveTo(bathZone,iTween.Hash("x",1620,"time",1,"islocal",true));
			} 
			else {
				iTween.MoveTo(roomZone,iTween.Hash("x",0,"time",1,"islocal",true));
				iTween.MoveTo(bathZone,iTween.Hash("x",-1624,"time",1,"islocal",true));
			}
			roomZone.SetActive(true);
			Invoke("disableBath",0.1f);
			Invoke("moveJuguetesForwardInZ",0.1f);
			currentZone = zoneType.RoomZone;
		}
	}

	void disableBath(){
		bathZone.SetActive (false);
	}

	void disableRoom(){
		roomZone.SetActive (false);
	}
	
	void changeBackgroundZone(){		
		if(currentZone == zoneType.RoomZone){
			changeToBathBackground();
		}else{
			changeToRoomBackground();
		}
	}
	
	private void getCurrentPage(int currentPage){
		// Acts only when the page changes. Page 1 puts the room at -1600 so it enters from the
		// left, and page 3 puts it at 1620 so it enters from the right. Page 3 also clears
		// isRoomLeftBath, so the next bath switch sends the room right. Page 2 checks the nappy
		// before showing the bath.
		if(currentScrollPage!=currentPage){
			currentScrollPage = currentPage;
			switch(currentPage){
				case 1:
					roomZone.transform.localPosition = firstPosition;
					isRoomLeftBath = true;
					changeToRoomBackground();
					break;
				case 2:
					managerPanal.checkPanalBebe();
					changeToBathBackground();
					break;
				case 3:
					isRoomLeftBath = false;
					roomZone.transform.localPosition = secondPosition;
					changeToRoomBackground();
					break;
			}
		}
	}
	
	private void moveJuguetesForwardInZ(){
		changeJuguetesZ(10);
	}
	
	private void moveJuguetesBackInZ(){
		changeJuguetesZ(5);
	}
	
	private void changeJuguetesZ(int newDepth){
		foreach(GameObject juguete in juguetes){
			UIPanel juguetePanel = juguete.GetComponent<UIPanel>();
			// Toys without a UIPanel are skipped.
			if(juguetePanel != null){			
				juguetePanel.depth = newDepth;
			}
		}		
	}

	void checkGoToNextPage(){
		// -1 means no request, and any other value is cleared to -1 after use, so each request is
		// applied once. A positive page enters the care sub-scene if needed, then scrolls there
		// and updates the background.
		if(UIManager.nextScrollPageInBabyCare!=-1){
			if(UIManager.nextScrollPageInBabyCare>0){
				if(isFirtSubscene){
					preparePagedScene();
				}
				moveScrollBetweenPages(currentScrollPage,UIManager.nextScrollPageInBabyCare);
				getCurrentPage(UIManager.nextScrollPageInBabyCare);
				herramientas.GetComponent<UIScrollView>().cancelTutorial = true;
			}
			UIManager.nextScrollPageInBabyCare = -1;
		}
	}

	public override void goToScene (GameObject go)
	{
		// Only bebes1, bebes2 and bebes3 are handled here, after closing the main popup. bebes1
		// returns from care to dress-up. bebes2 acts only from dress-up (advancing into care) or
		// from care page 2 (stepping back to page 1).
		if(go.name!="bebes1"&&go.name!="bebes2"&&go.name!="bebes3"){
			base.goToScene (go);
		}else{
			popUpPrin = GameObject.FindGameObjectWithTag("popUpPrincipal");
			popUpScript = popUpPrin.GetComponent<PopUpPrincipal>();
			popUpScript.touchCancel();
			switch(go.name){
				case "bebes1":
					if(!isFirtSubscene){
						UIManager.nextScrollPageInBabyCare = 1;
						checkGoToNextPage();
						goToDressUp();
						hideSubmenu();
					}
					break;
				case "bebes2":
					if(isFirtSubscene || currentScrollPage == 2){
						hideSubmenu();	
						menuLateral.SetActive(false);
						if(isFirtSubscene){
							goNextPage();						
						}else{
							goPrevPage();
						}
					}
					break;
				case "bebes3":
					if(currentScrollPage!=2){
						menuLateral.SetActive(false);
						// goNextPage flips isFirtSubscene, so the old value is saved to know
						// whether page 2 must still be requested afterwards.
						bool firstPageSceneaux = isFirtSubscene;
						goNextPage();
						if(firstPageSceneaux){
							UIManager.nextScrollPageInBabyCare = 2;		
							checkGoToNextPage();						
						}
						hideSubmenu();
					}
					break;
			}
		}
	}

	void moveScrollBetweenPages(int pageFrom, int pageTo){
		// The page difference times 1500 gives the shift. For example, 1 to 3 moves 3000 left and
		// 2 to 1 moves 1500 right, springing with strength 5.
		int pages = pageTo - pageFrom;
		SpringPosition.Begin(herramientas,new Vector3( -(pages * 1500) + herramientas.transform.localPosition.x, herramientas.transform.localPosition.y, 0),5);
		slides.SendMessage("changeSlide",pageTo);
	}

	public int obtainCurrentSubScene(){
		// Returns 0 for dress-up, 1 for care page 1 and 2 for any other care page.
		int subScene = 0;
		if(isFirtSubscene){
			subScene = 0;
		}else if(currentScrollPage == 1){
			subScene = 1;
		}else{
			subScene = 2;
		}
		return subScene;
	}
}
