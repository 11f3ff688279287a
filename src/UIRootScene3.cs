/*
 * Controls two overlays, the menuLateral panel tied to managerPensamiento and the iPod, and loads
 * scene 1 on Escape. touchApple and touchIpod disable Mom's collider and clear both overlays
 * through hideAll before acting. Each show or hide plays the button's fade animation and flips its
 * collider. Analytics timing starts in Start and ends in OnDisable.
 */
using UnityEngine;

public class UIRootScene3 : UIManager {
	
	public GameObject menuLateral;
	public ManagerPensamientoComida managerPensamiento;
	public GameObject iPod;
	
	private bool isOpen;
	private int objectSelect;
	private GameObject btniPod;
	private GameObject btnApple;

    private GameObject madre;

	// Use this for initialization
	void Start () {
		isOpen = false;
		startedScene();
		this.gameObject.GetComponent<AnalyticsTimerItem>().initTimer();
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if( Input.GetKeyDown( KeyCode.Escape ))
		{
			Debug.Log("Se ha pulsado la flecha");			
			showLodingView();
			Application.LoadLevel (1);
		}
	}
	
	void OnDisable() { 
		this.gameObject.GetComponent<AnalyticsTimerItem>().endTimer();
	}
	
	void touchApple(GameObject _btnApple)
	{
        Mom.collider.enabled = false;
		btnApple = _btnApple;
		hideAll();
		if(menuLateral != null){		
			
			if(isOpen){
				
				hidePanelAntojos();
			}else{
				showPanelAntojos();	
			}
			
		}
	}
	
	void hidePanelAntojos(){	
		
		// btnApple stays null until the first touchApple, so until then hideAll leaves the panel
		// alone.
		if(btnApple != null){
			// Moves the panel to local x 1000 over one second, and showPanelAntojos brings it back
			// to local x 655.
			iTween.MoveTo(menuLateral, iTween.Hash("x",1000,"time",1,"islocal",true));
			isOpen = false;
			btnApple.GetComponent<Animation>().Play("h_manzana_fadein");
			managerPensamiento.transform.parent.GetComponent<Animator>().Play("nube1_fadeout");
			managerPensamiento.hideAntojo();
			btnApple.collider.enabled = true;
		}
	}
	
	void showPanelAntojos(){
		if(btnApple != null){
			iTween.MoveTo(menuLateral, iTween.Hash("x",655,"time",1,"islocal",true));
			isOpen = true;
			btnApple.GetComponent<Animation>().Play("h_manzana_fadeout");
			managerPensamiento.showAntojo();
			managerPensamiento.transform.parent.GetComponent<Animator>().Play("nube3_fadein");
			btnApple.collider.enabled = false;

            // Mom must carry a ManagerMadre, which is told to start its antojos once the panel
            // opens.
            Mom.GetComponent<ManagerMadre>().activarAntojos();
		}
	}
	
	void touchIpod(GameObject _btniPod)
	{
        Mom.collider.enabled = false;
        btniPod = _btniPod;
		hideAll();
		showIpod();
	}
	
	void showIpod(){
		// btniPod is set only by touchIpod, so until the iPod button has been touched, both
		// showIpod and hideIpod do nothing.
		if(iPod != null && btniPod != null){
		
			Mom.GetComponent<Animator>().SetInteger("Song", -1);
			
			iPod.SetActive(true);
			iPod.transform.FindChild("btn_next").GetComponent<BoxCollider>().enabled = true;
			iPod.transform.FindChild("btn_prev").GetComponent<BoxCollider>().enabled = true;
			iPod.GetComponent<Animation>().Play("ipod_aparecer");
			btniPod.GetComponent<Animation>().Play("h_ipod_fadeout");
            btniPod.collider.enabled = false;
            // Mutes the UI Root AudioSource while the iPod is shown; hideIpod sets it to 0.5
            // whatever it was before.
            GameObject.Find("UI Root").GetComponent<AudioSource>().volume = 0.0f;
		}
	}
	
	void hideIpod(){
		if(iPod != null && btniPod != null){	
			iPod.SetActive(false);
			iPod.transform.FindChild("btn_next").GetComponent<BoxCollider>().enabled = false;
			iPod.transform.FindChild("btn_prev").GetComponent<BoxCollider>().enabled = false;
			iPod.GetComponent<Animation>().Play("ipod_desaparecer");
			btniPod.GetComponent<Animation>().Play("h_ipod_fadein");
            btniPod.collider.enabled = true;
			iPod.transform.FindChild("btn_play").transform.FindChild("play_on").GetComponent<UI2DSprite>().enabled = false;
			GameObject.Find("UI Root").GetComponent<AudioSource>().volume = 0.5f;
			
			
		}
	}
	
	void touchOvillo() 
	{
		loadSceneOvillo();
	}
	
	/// <summary>
	/// Called before either overlay acts, so the other one is closed first.
	/// </summary>
	void hideAll(){
		hideIpod();
		hidePanelAntojos();
	}
	
}
