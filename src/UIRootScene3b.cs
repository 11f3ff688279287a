/*
 * Handles the choice of ovillo colour and prenda. Selecting an ovillo marks its button, samples
 * the colour at the centre of its sprite texture and applies it to hebra and to the prenda's base
 * texture. selectWear builds a new prenda from Resources, tints it, resets managerOvillo and hands
 * over the new object. Escape loads scene 1, and analytics timing runs from Start to OnDisable.
 */
using UnityEngine;

public class UIRootScene3b : UIManager {
	
	public GameObject[] buttons;
	public UI2DSprite hebra;
	public GameObject Panel;
	public ManagerOvillo managerOvillo;
	public GameObject flechaIzq;
	
	private GameObject myWear;
	private Color color;
	private string actualColor;

	// Use this for initialization
	void Start () {
		
		this.gameObject.GetComponent<AnalyticsTimerItem>().initTimer();
		startedScene();
		
		// managerOvillo.prenda must already be assigned and have a child named base.
		myWear = managerOvillo.prenda;
		
		color = Color.white;
		myWear.transform.FindChild("base").GetComponent<UITexture>().color = color;
		actualColor = "blanco";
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
	
	void selectOvillo(GameObject ovillo)
	{
		unselectAll();
		ovillo.GetComponentInChildren<ActivatePressed>().Selected(true);
		// Keeps the parent's name from its ninth character on, and ManagerOvillo.Stop records this
		// value through getActualColor.
		actualColor = ovillo.transform.parent.name.Substring(8);
		
		UI2DSprite myOvillo = ovillo.GetComponent<UI2DSprite>();
		
		// The texture must be readable; for a 64×32 texture this reads pixel (32, 16).
		color = myOvillo.sprite2D.texture.GetPixel(myOvillo.sprite2D.texture.width/2,myOvillo.sprite2D.texture.height/2);
		
		hebra.color = color;
		
		if(myWear != null)
		{
			myWear.transform.FindChild("base").GetComponent<UITexture>().color = color;
		}
	}
	
	public void selectWear(GameObject Wear)
	{
		// Loads by name, so Wear.name must match a Resources path; the passed object only supplies
		// that name.
		myWear = Instantiate(Resources.Load(Wear.name)) as GameObject;
		
		// Setting the parent keeps world position, so the prefab's own local position is saved
		// here and applied again inside Panel.
		Vector3 actulaPos = myWear.transform.localPosition;
		
		myWear.transform.parent = Panel.transform;
		myWear.transform.localScale = Vector3.one;
		myWear.name = Wear.name;
		myWear.transform.localPosition = actulaPos;
		myWear.transform.localRotation = Quaternion.identity;
		
		myWear.transform.FindChild("base").GetComponent<UITexture>().color = color;
		
		
		foreach(UITexture texture in myWear.GetComponentsInChildren<UITexture>())
		{
			texture.MakePixelPerfect();
		}
		
		// Reset destroys the old prenda before the field points at the new one.
		managerOvillo.Reset();
		
		managerOvillo.prenda = myWear;
		
	}
	
	public void unselectAll(){
		
		foreach(GameObject buttonsPage in buttons)
		{	
			foreach(ActivatePressed button in buttonsPage.GetComponentsInChildren<ActivatePressed>()){
				
				if(button != null){
					button.Selected(false);
				}
				
			}
		}
	}
	
	
	void getCurrentPage()
	{
	}
	
	public string getActualColor()
	{
		return actualColor;
	}
	
}
