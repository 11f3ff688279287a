/*
 * Tracks a vitamin level from 0 to 4, shown by animations on the "barra_vitaminas" bar under the
 * UI root. The level starts at 2 and drops by one every 30 seconds in Update. It rises by one when
 * a dragged pill is released on the object named "Boca" while the mother is not already playing
 * her accept animation. Dragging a pill notifies UIRootScene2, shows the bar once and sizes the
 * collider to the sprite. A pill released elsewhere falls off screen before its sprite is hidden.
 */
using UnityEngine;

/*	Código copiado desde: [UIDragDropItem.cs]*/
public class ManagerVitaminas : UIDragDropItem {

	public int actualValue;
	int maxValue;
	double NumberOfSecondsToWait;
	double timer;
	GameObject uiRoot;
	Transform ParentPild;
	Vector3 pildCollider;
	bool isTouching;
	GameObject barra;
	bool isVisible;
	Vector3 pildFailedPosition;
	private AnalyticsExcluyentChecker analyticsEC;

	void Awake()
	{

		maxValue = 4 ;
		actualValue = 2;
		NumberOfSecondsToWait = 30;
		timer = 0;
		uiRoot = GameObject.Find("UI Root");
		isTouching = false;

		barra = uiRoot.transform.FindChild("barra_vitaminas").gameObject;

		// The first bar animation, showing the starting level, plays one second after Awake.
		Invoke("Init", 1);

		isVisible= false;
		
		analyticsEC = gameObject.GetComponent<AnalyticsExcluyentChecker>();
	}

	void Init(){
		// Animation names carry the level as a digit, so level 3 plays "vit_subir_03".
		barra.gameObject.animation.Play("vit_subir_0" + actualValue);
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		if(timer > NumberOfSecondsToWait && actualValue >0){

			// The falling animation is named after the level before the decrement: level 2 plays
			// "vit_bajar_02" and then becomes 1.
			timer = 0;
			barra.gameObject.animation.Play("vit_bajar_0" + actualValue);
			actualValue--;
		}
	}



	public void darVitamina(){
		// Any pill that reaches the mouth restarts the decay timer, even when the mother refuses
		// it.
		timer = 0;
		GameObject mom_gameObject = uiRoot.transform.FindChild("Madre").gameObject;
		// While the accept animation is still playing, a pill has no effect; at level 4 the mother
		// refuses it.
		if(!mom_gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("acepta_vitaminas")){
			
			if(actualValue < maxValue){
				
				mom_gameObject.GetComponent<Animator>().Play("acepta_vitaminas");
				actualValue++;
				barra.gameObject.animation.Play("vit_subir_0" + actualValue);
				mom_gameObject.GetComponent<ManagerMadre>().checkFiebre();
			}else{
				mom_gameObject.GetComponent<Animator>().Play("rechaza_vitaminas2");
			}
		}
	}

	protected override void OnDragDropStart ()
	{
		uiRoot.GetComponent<UIRootScene2>().touchVitamina();

		if(isVisible == false){
			barra.gameObject.animation.Play("barra_vida_aparecer");
			isVisible = true;
		}

		base.OnDragDropStart();
		ParentPild = transform.parent;
		gameObject.GetComponent<UI2DSprite>().enabled = true;
		// The pill moves under the UI root at the touch point and is raised 100 units; its earlier
		// parent is kept in ParentPild for release.
		transform.parent = uiRoot.transform;
		transform.position = UICamera.lastHit.point;
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 100, transform.localPosition.z);

		BoxCollider boxCollider = gameObject.GetComponent<BoxCollider>();

		Vector3 tam = Vector3.zero;
		// While dragging, the collider takes the sprite's size; the original size is kept in
		// pildCollider and restored on release.
		tam.x = gameObject.GetComponent<UI2DSprite>().localSize.x;
		tam.y = gameObject.GetComponent<UI2DSprite>().localSize.y;

		boxCollider.enabled = true;
		pildCollider = boxCollider.size;
		boxCollider.size =tam ;

	
		if (analyticsEC != null) 
		{
			analyticsEC.selectItem();
		}
	}

	protected override void OnDragDropRelease (GameObject surface)
	{
		BoxCollider boxCollider = gameObject.GetComponent<BoxCollider>();
		boxCollider.size = pildCollider;
		transform.parent =ParentPild.transform;
		base.OnDragDropRelease(surface);

		if(isTouching == true){
			// A pill on the mouth is fed and hidden at once. Otherwise it tweens to local y -1000
			// in half a second, and disableSprite runs when the move completes.
			transform.localPosition = Vector3.zero;
			darVitamina();
			disableSprite();
		}else{
			pildFailedPosition = transform.localPosition;
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "position", new Vector3(pildFailedPosition.x, -1000, pildFailedPosition.z), "islocal", true, "onComplete", "disableSprite", "onCompleteTarget", gameObject));
		}
	}
	void disableSprite(){
		gameObject.GetComponent<UI2DSprite> ().enabled = false;
		transform.localPosition = Vector3.zero;
	}
	void OnCollisionEnter(Collision collision) {
		if(collision.transform.name == "Boca"){
			isTouching = true;
		}
	}
	void OnCollisionExit(Collision collision) {
		if(collision.transform.name == "Boca"){
			isTouching = false;
		}
	}

	public void hide(){
		if(isVisible){
			barra.gameObject.animation.Play("barra_vida_desaparecer");
			isVisible = false;
		}
	}
	public void resetVitaminas(){
		timer = 0;
		// Sets the level straight to 0, restarts the decay timer and plays the empty-bar
		// animation.
		actualValue = 0;
		Debug.Log("resetVitaminas bajar_00");
		barra.gameObject.animation.Play("vit_bajar_00");
	}
}
