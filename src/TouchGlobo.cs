/*
 * When touch runs, the sprite swaps to its "_explotado" variant, the collider and animation stop
 * and a sound plays. 0.1 s later iniciar puts back the start position, the sprite named in Start
 * and the animation named after the object.
 */
using UnityEngine;

public class TouchGlobo : MonoBehaviour {


	Vector3 positionInitial;
	string nameInitial;

	AudioSource audioSource;



	void Start () {

		this.positionInitial = this.transform.localPosition;
		this.nameInitial = this.gameObject.GetComponent<UI2DSprite>().sprite2D.name;

		this.audioSource = this.GetComponent<AudioSource>();

	}
	

	void Update () {
		
	}

	void touch()
	{
		// The sprite name is built from the current sprite, so the collider stays off until
		// iniciar has restored the original.
		this.gameObject.GetComponent<BoxCollider>().enabled = false;
		this.gameObject.animation.Stop();

		Sprite sp = Resources.Load<Sprite>("Sprites/"+this.gameObject.GetComponent<UI2DSprite>().sprite2D.name+"_explotado");
		this.gameObject.GetComponent<UI2DSprite>().sprite2D = sp;


		this.Invoke("iniciar", 0.1f);

		this.audioSource.Play();

	}

	void iniciar()
	{
		this.gameObject.transform.localPosition = this.positionInitial;

		Sprite sp = Resources.Load<Sprite>("Sprites/"+this.nameInitial);
		this.gameObject.GetComponent<UI2DSprite>().sprite2D = sp;

		this.gameObject.GetComponent<BoxCollider>().enabled = true;
		this.gameObject.animation.Play(this.gameObject.name);
	}


}
