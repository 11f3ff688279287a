/*
 * Adds to the base drag behaviour for a powder item. While it is dragged, the item is turned to 90
 * degrees on z and spawns a powder particle child. On release the particles are detached to fade
 * out, and rotation and position are restored. The collider stays off until the particles are
 * destroyed 2.5 seconds later. Touching a "pelo"-tagged object makes the baby smile.
 */
using UnityEngine;

public class TalcoDraggable : MenuItemDraggable {
	private GameObject myGameObject;
	private GameObject talcoParticulas;
	private Vector3 originalScale;
	private Vector3 posStart;
	private Animator animatorBebe;
	private GameObject _uiRoot;
	protected override void Start()
	{
		animatorBebe = GameObject.FindWithTag("nino_negro").GetComponent<Animator>();
		_uiRoot = GameObject.Find("UI Root");
		myGameObject = this.gameObject;
		base.Start();
	}

	protected override void OnDragDropStart()
	{
		// Captured before the base call reparents the item. Release applies it after the base has
		// already reset the position, so this value wins.
		posStart = this.transform.localPosition;
		
		base.OnDragDropStart();
		
		// Giving the groper rotation
		Quaternion rot = this.transform.localRotation;
		rot = Quaternion.Euler(rot.eulerAngles.x, rot.eulerAngles.y, 90);
		this.transform.localRotation = rot;
		
		talcoParticulas = NGUITools.AddChild(myGameObject,Resources.Load("Prefabs/particula_talco") as GameObject);
	}

	protected override void OnDragDropRelease(GameObject surface)
	{
		// Restoring the groper rotation
		myGameObject.transform.localRotation = Quaternion.identity;
		
		// Moved under the UI root so the particles stay where they were dropped while the item
		// goes back to its slot; destroy removes them 2.5 seconds later.
		talcoParticulas.transform.parent = _uiRoot.transform;
		Invoke("destroy",2.5f);
		talcoParticulas.GetComponent<Animation>().Play("particulas_talco_hide");
		
		base.OnDragDropRelease(surface);
		// Stays off until destroy re-enables it together with removing the particles.
		myGameObject.GetComponent<BoxCollider>().enabled = false;
		this.transform.localPosition = posStart;
		talcoParticulas.GetComponent<AudioSource>().Stop();
		
		
	}
	void destroy(){
		Destroy (talcoParticulas);
		myGameObject.GetComponent<BoxCollider> ().enabled = true;
	}

	void OnCollisionEnter(Collision collision)
	{
		string tag = collision.gameObject.tag;
		if(tag == "pelo")
		{
			animatorBebe.Play("bebe_sonrie");
		}
	}
}
