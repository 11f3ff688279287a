/*
 * Handles dragging the mother's garment icons in the same way as the baby's: a drag freezes the
 * list and lets physics report contact with "Collider", and a release on it dresses the figure
 * under "ropa_madre". The release maps the icon name to a slot, loads one sprite or an _01/_02
 * pair, and resolves clashes between vestido, top, falda and pantalon. Whether a vestido was worn
 * is read before any slot is cleared. Every release restores the collider and springs the icon
 * back to its start.
 */
using System;
using UnityEngine;

public class ManagerRopaMadre : UIDragDropItem {
	/// <summary>
	/// Replaced at each drag start by the grandparent, whose UIScrollView is disabled for the
	/// duration of the drag.
	/// </summary>
	private GameObject realParent;
	/// <summary>
	/// True only while overlapping the object named "Collider"; decides at release whether the
	/// figure is dressed.
	/// </summary>
	private bool isTouching = false;
	private int numAntojoTouched ;

	Rigidbody rigidBody ;
	BoxCollider boxCollider;
	private Vector3 initTam;
	private Vector3 posInit;

	GameObject particula;

	/// <summary>
	/// Child names under ropa_madre; vestido and top are looked up with _01 and _02 added.
	/// </summary>
	public struct Ropa 
	{
		public string vestido ;
		public string pantalon ;
		public string bolso ;
		public string falda ;
		public string gafas ;
		public string joya_abajo ;
		public string joya_arribaBroche ;
		public string joya_arribaDiadema ;
		public string joya_arribaPendiente ;
		public string joya_arribaCollar ;
		public string sombrero ;
		public string top;
	} 
	
	
	private Ropa ropa = new Ropa();

	

	void OnEnable()
	{
		this.ropa.vestido = "vestido";
		this.ropa.pantalon = "pantalon";
		this.ropa.bolso = "bolso";
		this.ropa.falda = "falda";
		this.ropa.gafas = "gafas";
		this.ropa.joya_abajo = "joya_abajo";
		this.ropa.joya_arribaBroche = "joya_arribaBroche";
		this.ropa.joya_arribaPendiente = "joya_arribaPendiente";
		this.ropa.joya_arribaDiadema = "joya_arribaDiadema";
		this.ropa.joya_arribaCollar = "joya_arribaCollar";
		this.ropa.sombrero = "sombrero";
		this.ropa.top = "top";
	}

	private void Awake()
	{
		this.realParent = transform.parent.gameObject;
		this.rigidBody = this.gameObject.GetComponent<Rigidbody>();
		this.boxCollider = this.gameObject.GetComponent<BoxCollider>();

		// Kinematic until a drag starts, so the resting icon is not moved by physics.
		this.rigidbody.isKinematic = true;
	}

	protected override void OnDragDropStart()
	{
		this.mTrans = transform;
		
		this.realParent = this.mTrans.parent.parent.gameObject;
		this.realParent.GetComponent<UIScrollView>().enabled = false;
		initTam = this.boxCollider.size;
		this.boxCollider.size = Vector3.one;

		this.posInit = transform.localPosition;
		
		base.OnDragDropStart();
		// Made non-kinematic after the base start so collisions with the drop collider are
		// reported during the drag.
		this.rigidBody.isKinematic = false;
		this.boxCollider.enabled = true;
	}
	
	protected override void OnDragDropRelease(GameObject surface) 
	{
		this.realParent.GetComponent<UIScrollView>().enabled = true;	
		this.rigidBody.isKinematic = true;
		if( this.isTouching )
		{
			// The slot is the name up to the first underscore, e.g. "falda_azul" gives "falda"; a jewel
			// keeps its second part too, e.g. "joya_abajo_perla" gives "joya_abajo".
			string wear = transform.name.Split('_')[0];
			if(wear == "joya") wear += "_" + transform.name.Split('_')[1];

			// One sprite named as the item, or, if none exists, an _01 and _02 pair.
			Sprite sprite = Resources.Load<Sprite>("Sprites/ropa_madre/"+this.name);
			
			Sprite sprite_02 = null;
			
			if( sprite == null )
			{
				sprite = Resources.Load<Sprite>("Sprites/ropa_madre/"+this.name+"_01");
				sprite_02 = Resources.Load<Sprite>("Sprites/ropa_madre/"+this.name+"_02");
			}
			
			GameObject root = GameObject.Find("ropa_madre");
			
			GameObject gameObj_target = null;
			GameObject gameObj_target_02 = null;
			
			// Vestido and top are drawn on two children, _01 for the main part and _02 for the
			// second.
			if(wear == this.ropa.vestido)
			{
				gameObj_target_02 = root.transform.FindChild(wear+"_02").gameObject;
				gameObj_target = root.transform.FindChild(wear+"_01").gameObject;
			}
			else if(wear == this.ropa.top)
			{
				gameObj_target_02 = root.transform.FindChild(wear+"_02").gameObject;
				gameObj_target = root.transform.FindChild(wear+"_01").gameObject;

				// Both top layers are emptied first, so a one-part top leaves no old _02 part
				// behind.
				root.transform.FindChild(this.ropa.top+"_01").GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.top+"_02").GetComponent<UI2DSprite>().sprite2D = null;
			}
			else
			{
				gameObj_target = root.transform.FindChild(wear).gameObject;
			}

			// Read before any clearing, so it tells whether a vestido was worn before this drop.
			Sprite spriteVestido = root.transform.FindChild(this.ropa.vestido+"_01").GetComponent<UI2DSprite>().sprite2D;

			// The target slot may start hidden; it is shown on its first use.
			if( !gameObj_target.activeSelf ) gameObj_target.SetActive(true);
			
			// A vestido removes pantalon, both top layers, falda and its own second layer; _02 is
			// refilled below if the new vestido has one.
			if(wear == this.ropa.vestido)
			{
				root.transform.FindChild(this.ropa.pantalon).GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.top+"_01").GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.top+"_02").GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.vestido+"_02").GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.falda).GetComponent<UI2DSprite>().sprite2D = null;
			}
			
			if(wear == this.ropa.falda)
			{
				root.transform.FindChild(this.ropa.pantalon).GetComponent<UI2DSprite>().sprite2D = null;
			}
			
			if(wear == this.ropa.pantalon)
			{
				root.transform.FindChild(this.ropa.falda).GetComponent<UI2DSprite>().sprite2D = null;
			}


			// Replacing a worn vestido with a falda removes the vestido and puts the top_00 sprite
			// in top_01 in its place.
			if(wear == this.ropa.falda && spriteVestido != null)
			{
				root.transform.FindChild(this.ropa.pantalon).GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.vestido+"_01").GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.vestido+"_02").GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.top+"_01").GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Sprites/ropa_madre/top_00");
			}
			
			// E.g. dropping a pantalon while vestido_01 has a sprite clears falda, pantalon and
			// both vestido layers, sets top_01 to top_00, and the new pantalon is assigned further
			// down.
			if(wear == this.ropa.pantalon  && spriteVestido != null)
			{
				root.transform.FindChild(this.ropa.pantalon).GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.vestido+"_01").GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.vestido+"_02").GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.top+"_01").GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Sprites/ropa_madre/top_00");
			}
			
			// A top over a worn vestido removes it and fills falda with the falda_00 sprite.
			if(wear == this.ropa.top && spriteVestido != null)
			{
				root.transform.FindChild(this.ropa.vestido+"_01").GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.vestido+"_02").GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.top+"_02").GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.falda).GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Sprites/ropa_madre/falda_00");
			}
			
			// The slot's previous sprite and texture are unloaded before the new one is set.
			Resources.UnloadAsset(gameObj_target.GetComponent<UI2DSprite>().sprite2D);
			Resources.UnloadAsset(gameObj_target.GetComponent<UI2DSprite>().mainTexture);
			
			if( sprite_02 != null )
			{
				Resources.UnloadAsset(gameObj_target_02.GetComponent<UI2DSprite>().sprite2D);
				Resources.UnloadAsset(gameObj_target_02.GetComponent<UI2DSprite>().mainTexture);
				
				gameObj_target_02.GetComponent<UI2DSprite>().sprite2D = sprite_02 ;
			}
			
			gameObj_target.GetComponent<UI2DSprite>().sprite2D = sprite;
			
			// Sparkle effect on the dressed slot, destroyed after 2 seconds.
			GameObject destelloNew = Instantiate(Resources.Load("destello_scn5")) as GameObject;
			destelloNew.transform.parent = gameObj_target.transform;
			destelloNew.transform.localScale = Vector3.one;
			destelloNew.transform.localPosition = Vector3.zero;
			GameObject.DestroyObject(destelloNew, 2.0f);

			GameObject objTuto = GameObject.Find( "tutorial_dress");
			
			if( objTuto != null )
				Destroy( objTuto );
		}
		
		// Runs on every release: clears the flag, restores the collider size and springs the icon
		// back with strength 15.
		base.OnDragDropRelease(surface);

		this.isTouching = false;

		this.boxCollider.size = this.initTam;

		SpringPosition.Begin(this.gameObject, this.posInit, 15f);
	}

	
	
	private void OnCollisionEnter(Collision collision) 
	{
		// Only the object named "Collider" is a drop target.
		if (collision.collider.name == "Collider") 
		{
			this.isTouching = true;
		}
	}
	
	private void OnCollisionExit(Collision collision) 
	{
		if (collision.collider.name == "Collider") 
		{
			this.isTouching = false;
		}
	}
}
