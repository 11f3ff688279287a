/*
 * Changes the baby's nappy when a dirty nappy touches this object. It plays the nappy's "Cambiar"
 * animation, removes the "pipi" object, clears the baby's wet flag and marks the nappy Clean. It
 * also hides this sprite for one second. Start must find the "nino_negro" and "panal" tagged
 * objects before any collision.
 */
using UnityEngine;

public class PanalCollider : MonoBehaviour {
	private Animator animatorBebe;
	private GameObject panal;
	private ManagerPanal managerPanal;
	
	public GameObject caca;
	// Use this for initialization
	void Start () {
		animatorBebe = GameObject.FindWithTag("nino_negro").GetComponent<Animator>();
		panal = GameObject.FindWithTag("panal");
		managerPanal = panal.GetComponent<ManagerPanal>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnCollisionEnter(Collision collision){
		string tag = collision.collider.tag;
		if(tag == "panal"&&managerPanal.actualStatus ==ManagerPanal.statusPanalBebe.Dirty ){
			panal.GetComponent<Animator>().Play("Cambiar");
			Destroy(GameObject.FindWithTag("pipi"));
			panal.GetComponent<BoxCollider>().enabled = true;
			animatorBebe.SetBool("bebeMeado",false);
			managerPanal.actualStatus = ManagerPanal.statusPanalBebe.Clean;
			// Brings the sprite hidden just below back after one second.
			Invoke("showPanal",1);
			transform.GetComponent<UI2DSprite>().enabled =false;
		}
	}
	void showPanal(){
		transform.GetComponent<UI2DSprite>().enabled =true;
	}
}
