/*
 * While pressed, horizontal drags play the manos animation and the prenda's tejer_ clip, with
 * speed set by drag speed, plus particles and random sounds. Both freeze 0.2 seconds after
 * movement stops, or at once on release. Stop disables input, waits two seconds, plays
 * cajon_entra, shows a popup and records the prenda with the current colour in Singleton.
 * finishAnimation alternates between placing the prenda in the cajon and swapping it for a new
 * copy through UIRootScene3b.
 */
using UnityEngine;
using System.Collections;


public class ManagerOvillo : MonoBehaviour {
	
	public GameObject prenda;
	public Animation manos; 
	public float velocidadPuntada;
	public GameObject particulaBrillo;
	public GameObject cajon;
	public GameObject tutorial;
	public string clipsRandom;

	private Vector2 delta;
	private Vector2 lastDelta;
	private Animation prendaAnimation;
	private float timer;
	private bool isTouching;
	private bool isExitCajon;
	private GameObject UIRoot;
	private GameObject auxPrenda;
	private AudioSource AS;
	
	
	
	void Awake(){
		// Replaces any inspector value of velocidadPuntada with 50.
		velocidadPuntada = 50f;
		// Starts true so the first finishAnimation call positions the prenda instead of destroying
		// it.
		isExitCajon = true;
		AS = GetComponent<AudioSource>();
		UIRoot = GameObject.Find("UI Root").gameObject;
	}
	
	// Use this for initialization
	void Start () {
		isTouching = false;
		prendaAnimation = prenda.GetComponent<Animation>();
		delta = Vector2.zero;
		timer = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(isTouching){
			
			timer += Time.deltaTime;
			
			// OnDrag resets the timer on each movement, so this freeze happens only after 0.2
			// seconds of pressing without a drag event.
			if(timer >= 0.2f){
				manos.enabled = false;
				if(prendaAnimation != null)
				{
					prendaAnimation["tejer_" + prenda.transform.name].speed = 0;
					particulaBrillo.SetActive(false);
				}
			}
		}
		
		
	}
	
	void OnPress(bool press) {
		
		// Fetched again on each press because UIRootScene3b.selectWear can replace prenda with a
		// new object.
		prendaAnimation = prenda.GetComponent<Animation>();
		Debug.Log(prendaAnimation.transform.name);
		
		if(press){
			isTouching = true;
			manos.enabled = true;
		}else{
			isTouching = false;	
			manos.enabled = false;
			particulaBrillo.SetActive(false);
			prendaAnimation["tejer_" + prenda.transform.name].speed = 0;
		}
		
		timer = 0f;

	}
	
	void OnDrag() {
		
		timer = 0f;
		lastDelta = delta;
		delta = UICamera.currentTouch.delta; 
		
		if(Mathf.Abs(delta.x) > Mathf.Abs(delta.y)){
			if(Mathf.Abs(lastDelta.x) >= Mathf.Abs(delta.x) + 10 ||  Mathf.Abs(lastDelta.x) <= Mathf.Abs(delta.x) + 10){
				Destroy(tutorial);
				manos.enabled = true;
				manos.Play("tejer");
				prendaAnimation.Play("tejer_" + prenda.transform.name);
				// Speed grows linearly with horizontal drag and Lerp clamps it: a delta.x of 25
				// gives 25/50 = 0.5, and 50 or more gives 1.
				prendaAnimation["tejer_" + prenda.transform.name].speed = Mathf.Lerp(0, 1, Mathf.Abs(delta.x) / velocidadPuntada);
				particulaBrillo.SetActive(true);
				
				// A new sound starts only when the AudioSource is idle, so continuous dragging
				// doesn't cut off the clip that is playing.
				if(!AS.isPlaying) playSound(clipsRandom);
			}
		}
		
		
	}
	
	public void Reset()
	{
		Destroy(prenda);
		gameObject.GetComponent<BoxCollider>().enabled = true;
	}
	
	public IEnumerator Stop()
	{
		 
		// Kept so finishAnimation can pass the finished prenda to selectWear, which loads a new
		// copy by its name.
		auxPrenda = prenda;
		
		prendaAnimation.enabled = false;
		manos.enabled = false;
		particulaBrillo.SetActive(false);
		gameObject.GetComponent<BoxCollider>().enabled = false;

		yield return new WaitForSeconds(2f);
		
		cajon.animation.Play("cajon_entra");
		
		instanciatePopUp();
		
		Singleton.GetInstance().insertWear(prenda.name,GameObject.Find("UI Root").GetComponent<UIRootScene3b>().getActualColor());
		
	}
	
	public void positionPrenda()
	{
		prenda.transform.parent = cajon.transform;
		iTween.ScaleTo(prenda, new Vector3(0.7f,0.7f,0.7f), 0.5f);
	}
	
	void instanciatePopUp(){
		GameObject Parent = GameObject.Find("UI Root");
		GameObject PopUp = Resources.Load("popUpOvillo") as GameObject;
		
		PopUp = NGUITools.AddChild(Parent, PopUp);		
		
		PopUp.SendMessage("setText",LocalizationManager.getInstance().GetText("clothes_maked"));
		
		PopUp.name = "popUpOvillo";
	}

	public void closePopUp()
	{
		Invoke("guardoCajon",2);
		
	}
	
	public void guardoCajon()
	{
		cajon.animation.Play("cajon_sale");
	}
	
	public void finishAnimation()
	{
		// The flag flips on every call. The first call parents the prenda to the cajon and scales
		// it; the next destroys it and has UIRootScene3b build a replacement from auxPrenda; the
		// calls keep alternating this way.
		if(!isExitCajon)
		{
			Destroy(prenda);
			UIRoot.GetComponent<UIRootScene3b>().selectWear(auxPrenda);
		}
		else
		{
			positionPrenda();
		}
		
		isExitCajon = !isExitCajon;
 	}
	
	 private void playSound(string path){
		
		// The path is either plain or prefix;a,b,…, and the second form loads prefix+a, prefix+b
		// and so on and plays one at random; for example x_;1,2 plays x_1 or x_2.
		if(path.Contains(";")){
			
			string clips = path.Split(';')[1];
			path = path.Split(';')[0];
			int numClips = clips.Split(',').Length;
			AudioClip[] audios = new AudioClip[numClips]; 
			
			for(int i = 0; i < numClips; i++){
				audios[i] = Resources.Load(path+clips.Split(',')[i]) as AudioClip;
			}
			
			if(audios.Length > 0){	
				int rand = Random.Range(0,audios.Length);
				AS.clip = audios[rand];
				AS.Play();
			}
			
		}else{
			
			// A clip that fails to load leaves the AudioSource unchanged and silent.
			AudioClip audio = Resources.Load(path) as AudioClip;
			
			if(audio != null){
				AS.clip = audio;
				AS.Play();
			}
		}
	}
}
