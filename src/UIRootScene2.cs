/*
 * Coordinates the scene's tools and a zoomed view of the mother. statusCamera holds the view: 0
 * shows everything, 1 zooms for managerEcografo and 2 for managerTensiometro. Each tool's touch
 * handler hides every tool view, switches the mother's kicks and sets the view. A zoom scales and
 * moves the background and Mom with iTween, and finishedZoom then shows the zoomed tool. Update
 * enables the arrow colliders once the tools' tutorial ends, highlights the next arrow after 60
 * seconds, and loads scene 1 on Escape.
 */
using UnityEngine;

public class UIRootScene2 : UIManager {

	public int statusCamera;
	public ManagerVitaminas managerVitaminas;
	public ManagerTensiometro managerTensiometro;
	public ManagerEcografo managerEcografo;
	public ManagerEstetoscopio managerEstetoscopio;

	GameObject btnEco;
	GameObject btnTen;
	GameObject madre;
	GameObject bkg;


	public GameObject tensiometro_Valvula;

	float timerTutorialFlecha;
	public GameObject nextFlecha;
	bool tutorialAvailable;


	public GameObject herramientas;
	public GameObject slides;

	public GameObject flechaDer;
	public GameObject flechaIzq;


	// Use this for initialization
	void Awake () {
		statusCamera = 0;
	}

	// Use this for initialization
	void Start () {
		Input.multiTouchEnabled = false;

		ajustarPosicionConFlechas();

		startedScene();

		gameObject.GetComponent<AnalyticsTimerItem>().initTimer();

		bkg = transform.FindChild("Bkg").gameObject;

		tutorialAvailable = true;
		timerTutorialFlecha = 0f;

	}

	// Update is called once per frame
	void Update () {

		// Runs every frame but acts only once, because after enabling the collider the check no
		// longer passes.
		if(!herramientas.GetComponent<UIScrollView>().showTutorial && !flechaDer.collider.enabled){
			flechaDer.collider.enabled = true;
			flechaIzq.collider.enabled = true;
		}

		if(tutorialAvailable){
			timerTutorialFlecha += Time.deltaTime;
			// The highlight plays once, since clearing tutorialAvailable stops the timer.
			if(timerTutorialFlecha > 60f){
				tutorialAvailable = false;

				Debug.Log("Llamando...");
				
				nextFlecha.GetComponent<Animation>().Play("flecha_resaltar");
			}
		}

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Debug.Log("Se ha pulsado la flecha");
			UIManager.showLodingView();
			Application.LoadLevel(1);
		}
		
		
	}
	
	private void OnDisable()
	{
		gameObject.GetComponent<AnalyticsTimerItem>().endTimer();
	}

	public void setStatusCamera(int newStatusCamera){

		// Asking for the view already shown does nothing, so no zoom restarts.
		if(statusCamera != newStatusCamera){

			// The valve stays untouchable during the tween; finishedZoom turns it back on only for
			// view 2.
			tensiometro_Valvula.GetComponent<BoxCollider>().enabled = false;

			if(newStatusCamera==0){
				// View 0 returns to scale 1. Scale 3 with the background moved to (262, 1300)
				// frames view 1, and (-773, 1362) frames view 2.
				zoomCamera(1f, new Vector3(1f,0f,0f));
			}else if(newStatusCamera==1){
				zoomCamera(3f, new Vector3(262f,1300f,0f));
			}else if(newStatusCamera==2){
				zoomCamera(3f, new Vector3(-773f,1362f,0f));
			}


			statusCamera = newStatusCamera;
		}
	}
	
	void zoomCamera(float newSize, Vector3 newPositionBkg){
		iTween.ScaleTo(bkg, iTween.Hash("x", newSize, "y", newSize, "time", 1f));
		// Background and Mom scale together so the mother stays aligned. finishedZoom runs when
		// the one-second background move ends, and by then statusCamera already holds the new
		// view.
		iTween.ScaleTo(Mom, iTween.Hash("x", newSize, "y", newSize, "time", 1f));
		iTween.MoveTo(bkg, iTween.Hash("time", 1f, "position", newPositionBkg, "islocal", true, "oncomplete", "finishedZoom", "oncompletetarget", gameObject));
	}

	void finishedZoom(){
		if(statusCamera==2){
			managerTensiometro.show();
			tensiometro_Valvula.GetComponent<BoxCollider>().enabled = true;
		}else if(statusCamera==1){
			managerEcografo.show();
		}
	}
	
	void updateSize(float val){
		Camera.main.orthographicSize = val;
		
	}
	
	void updatePosition(Vector3 val){
		Camera.main.transform.localPosition = val;
	}
	
	void touchTensiometro(GameObject _btnTen){
		
		Mom.GetComponent<ManagerMadre>().desactivarPataditas();
		
		hideAll();
		
		// Touching this tool's button again while zoomed on it returns to view 0.
		if(statusCamera != 2){
			setStatusCamera(2);
			
		}else{
			setStatusCamera(0);
			
		}
	}
	
	void touchEcografo(GameObject _btnEco){
		
		Mom.GetComponent<ManagerMadre>().desactivarPataditas();
		
		hideAll();
		
		if(statusCamera != 1){
			setStatusCamera(1);
			
		}else{
			setStatusCamera(0);
			
		}
	}
	
	public void touchVitamina(){
		
		// Only the vitamin touch starts the kicks; the other touch handlers stop them.
		Mom.GetComponent<ManagerMadre>().activarPataditas();
		
		hideAll();
		setStatusCamera(0);
		
	}
	public void touchTermometro(){
		Mom.GetComponent<ManagerMadre>().desactivarPataditas();
		
		hideAll();
		setStatusCamera(0);
	}
	
	public void touchEstetoscopio(GameObject este){
		
		Mom.GetComponent<ManagerMadre>().desactivarPataditas();
		
		hideAll();
		setStatusCamera(0);
	}

	public void ajustarPosicionConFlechas(){
		switch(UIManager.currentSceneMami){
		case 0:
			// Page 0 places the tools strip at x 0 and page 1 at x -1500, one page width of
			// UIScrollDragPageable. Any other value leaves the strip where it is.
			Vector3 newPos = new Vector3(0, herramientas.transform.localPosition.y, herramientas.transform.localPosition.z);
			SpringPosition.Begin(herramientas, newPos, 15);
			UIManager.currentSceneMami = 0;
			break;
		case 1:
			newPos = new Vector3(-1500, herramientas.transform.localPosition.y, herramientas.transform.localPosition.z);
			SpringPosition.Begin(herramientas, newPos, 15);
			UIManager.currentSceneMami = 1;
			break;
		}
		// The slides indicator counts pages from 1.
		int pagActual = UIManager.currentSceneMami +1;
		Debug.Log("El Slide es : " + pagActual);
		slides.SendMessage("changeSlide", pagActual);
	}
	
	
	public void hideAll(){
		destroyBolasTensiometro();

		managerVitaminas.hide();
		managerTensiometro.hide();
		managerEcografo.hide();
	}
	
	/// <summary>
	/// This empty method gives a receiver to the page message sent by UIScrollDragPageable. With
	/// SendMessage's default options, an error is logged when no receiver exists.
	/// </summary>
	void getCurrentPage(int currentPage){
	}
	
	void destroyBolasTensiometro(){
		// Objects tagged "bola_tension" are destroyed every time the tool views are hidden.
		GameObject[] bolas = GameObject.FindGameObjectsWithTag ("bola_tension");
		foreach (GameObject bola in bolas) {
			Destroy(bola);
		}
	}

	public void startDropScroll(){
		// Scrolling the tools while zoomed returns to view 0 and restarts the kicks through
		// touchVitamina.
		if(statusCamera != 0){
			touchVitamina();
			hideAll();
			setStatusCamera(0);
		}
	}
}
