/*
 * Closes a pop-up by playing MenuPop_Out on the popUp Animator, then reactivates the optional
 * activador object and destroys itself. Awake also calls setSound on the UIManager.
 */
using UnityEngine;

public class PopUpPrincipal : MonoBehaviour {

	protected float positionInitial;
	protected float positionFinish;
	protected GameObject rubia;
	protected GameObject pelirroja;
	protected GameObject negra;
	protected GameObject uiRoot;
	protected UIManager uiManager;
	protected GameObject popUp;
	public GameObject activador;
	protected Animator animator;

	StoppableCoroutine stoppable;


	void Awake() {
		uiRoot = GameObject.Find("UI Root");
		uiManager = uiRoot.GetComponent<UIManager>();
		
		positionFinish = 100;
		
		popUp = GameObject.Find("popUp");
		animator = popUp.GetComponent<Animator>();
		positionInitial = popUp.transform.localPosition.y;
        
        uiManager.setSound();
    
    }
	
	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
	
	}

	public virtual void touchCancel () {
		// A close already in progress is stopped first, so only one finish callback runs and the
		// object is destroyed once.
		if (stoppable != null) {
			stoppable.Stop();
			stoppable = null;
		}
		var myCoroutineEnumerator = AnimatorUtils.PlayAnimationAndCallMeWhenFinish(animator, "MenuPop_Out", OnFinishAnimation);
		stoppable = myCoroutineEnumerator.MakeStoppable();
		StartCoroutine(stoppable);
        // The flag clears at once, before the out animation has finished.
        uiManager.menuPopActivo = false;
    }

	private void OnFinishAnimation() {
		
		if(activador != null) {
			activador.SetActive(true);
	
		}
		Debug.Log("EL OBJETO DESTRUIDO ES :"+ this.gameObject.name);
		// Destruction happens only here, after the out animation ends.
		Destroy(gameObject);
	}

	protected virtual void touchConfirm () {
		Application.LoadLevel(1);
    }


	private void setText(string newText) {
		// Sets the label text under popUp/text.
		UILabel label = gameObject.transform.FindChild("popUp/text").GetComponent<UILabel>();
		label.text = newText;
	}
         
}
