/*
 * Lets the player drag a garment icon out of a scrolling list and, if it is released while
 * touching the object named "Collider", dresses the baby figure under "ropa_bebe" with it.
 * OnDragDropStart freezes the list, shrinks the collider and makes the body non-kinematic so
 * collision callbacks can set isTouching. OnDragDropRelease reads that flag, works out the target
 * slot from the icon's name, clears slots that clash with it, loads up to three sprite layers and
 * shows a sparkle. Every release, dressed or not, springs the icon back to the position saved at
 * drag start.
 */
using System;
using UnityEngine;

public class ManagerRopaBebe : UIDragDropItem {
	/// <summary>
	/// Set to the parent in Awake but replaced at each drag start by the grandparent, which carries
	/// the UIScrollView that is frozen while dragging.
	/// </summary>
	private GameObject realParent;
	/// <summary>
	/// True only while this item overlaps the object named "Collider"; read at release to decide
	/// whether to dress the figure, then cleared.
	/// </summary>
	private bool isTouching = false;
	private int numAntojoTouched ;
	private static GameObject lastObject;

	Rigidbody rigidBody ;
	BoxCollider boxCollider;
	/// <summary>
	/// Collider size saved at drag start and put back at release, since the drag uses a unit-sized
	/// box.
	/// </summary>
	private Vector3 initTam;
	/// <summary>
	/// Local position at drag start; the item springs back here after every release.
	/// </summary>
	private Vector3 posInit;

	/// <summary>
	/// Set when a zOcio camiseta is dropped; it sends the main sprite to the camiseta_03 layer
	/// instead of the slot found by name.
	/// </summary>
	bool isCamisetaOcio;

	/// <summary>
	/// Child names under ropa_bebe for each slot; the values must match those child names for
	/// FindChild to find them.
	/// </summary>
	public struct Ropa 
	{
		public string vestido;
		public string pantalon ;
		public string calcetines  ;
		public string manopla ;
		public string pijama ;
		public string gafas ;
		public string camiseta ;
		public string diadema ;
		public string gorro ;
		public string zapatos ;
		public string falda;
		public string body;
		public string rebeca;
	} 


	private Ropa ropa = new Ropa();
	

	private void Awake()
	{
		this.realParent = transform.parent.gameObject;
		this.rigidBody = this.gameObject.GetComponent<Rigidbody>();
		this.boxCollider = this.gameObject.GetComponent<BoxCollider>();

		// Kinematic until a drag starts, so the item does not move under physics while resting in
		// the list.
		this.rigidbody.isKinematic = true;

	}
	
	void OnEnable()
	{
		// Filled on each enable; the release logic compares the parsed slot name against these
		// values.
		this.ropa.vestido = "vestido";
		this.ropa.pantalon = "pantalon";
		this.ropa.calcetines = "calcetines";
		this.ropa.pijama = "pijama";
		this.ropa.gafas = "gafas";
		this.ropa.camiseta = "camiseta";
		this.ropa.diadema = "diadema";
		this.ropa.gorro = "gorro";
		this.ropa.zapatos = "zapatos";
		this.ropa.falda = "falda";
		this.ropa.body = "body";
		this.ropa.rebeca = "rebeca";
	}
	
	
	void Update()
	{
	
	}

	protected override void OnDragDropStart()
	{
		this.mTrans = transform;

		// The scroll view sits two levels up, so disabling it stops the list from scrolling under
		// the finger during the drag.
		this.realParent = this.mTrans.parent.parent.gameObject;
		this.realParent.GetComponent<UIScrollView>().enabled = false;
		initTam = this.boxCollider.size;
		this.boxCollider.size = Vector3.one;

		this.posInit = transform.localPosition;

		base.OnDragDropStart();
		// Made non-kinematic after the base start so physics reports OnCollisionEnter and
		// OnCollisionExit against the drop collider during the drag.
		this.rigidBody.isKinematic = false;
		this.boxCollider.enabled = true;
	}

	protected override void OnDragDropRelease(GameObject surface) 
	{
		// Undoes the drag-start changes first, whether or not the drop lands on the figure.
		this.realParent.GetComponent<UIScrollView>().enabled = true;	
		this.rigidBody.isKinematic = true;
		if( this.isTouching )
		{
			// For plain names the slot is the part before the first underscore, e.g. "gorro_rojo"
			// gives "gorro"; zOcio names keep the full name until the block below.
			string wear = transform.name;

			if( !wear.Contains("zOcio") )
				wear = transform.name.Split('_')[0];

			Debug.Log( this.transform.name );
			// Tries one sprite named exactly as the item; if none exists the garment is drawn in
			// layered parts _01, _02 and _03.
			Sprite sprite = Resources.Load<Sprite>("Sprites/ropa_bebe/"+this.name );

			Sprite sprite_02 = null;
			Sprite sprite_03 = null;

			if( sprite == null )
			{
				sprite = Resources.Load<Sprite>("Sprites/ropa_bebe/"+this.name+"_01");
				sprite_02 = Resources.Load<Sprite>("Sprites/ropa_bebe/"+this.name+"_02");
				sprite_03 = Resources.Load<Sprite>("Sprites/ropa_bebe/"+this.name+"_03");
			}

			GameObject root = GameObject.Find("ropa_bebe");

			GameObject gameObj_target = null;
			GameObject gameObj_target_02 = null;
			GameObject gameObj_target_03 = null;

			// Layer objects are looked up only for parts that loaded, so a one-sprite garment
			// needs no _02 or _03 child.
			if( sprite_02 != null )
			{
				gameObj_target_02 = root.transform.FindChild(wear+"_02").gameObject;

				if( sprite_03 != null )
				{
					gameObj_target_03 = root.transform.FindChild(wear+"_03").gameObject;
				}
			}

			// For zOcio names the slot is the second segment, e.g. "zOcio_camiseta_azul" gives
			// "camiseta"; a zOcio camiseta also takes camiseta_03 as its third layer.
			if( wear.Contains("zOcio") )
			{
				if( wear.Contains("camiseta") )
				{
					this.isCamisetaOcio = true;
					gameObj_target_03 = root.transform.FindChild("camiseta_03").gameObject;
				}

				wear = transform.name.Split('_')[1];
			}

			gameObj_target = root.transform.FindChild(wear).gameObject;

			// The clearing groups run before the new sprite is set, so the garment's own slot is
			// emptied and then refilled; a vestido or body empties nearly every other slot.
			if(wear == this.ropa.vestido || wear == this.ropa.body )
			{
				root.transform.FindChild(this.ropa.pantalon).GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.body).GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.body+"_02").GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.body+"_03").GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.vestido).GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.vestido+"_02").GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.falda).GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.camiseta).GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.camiseta+"_02").GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.camiseta+"_03").GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.calcetines).GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.diadema).GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.gorro).GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.zapatos).GetComponent<UI2DSprite>().sprite2D = null;
			}
		
			// Pantalon and falda replace each other and any body or vestido layers.
			if(wear == this.ropa.pantalon || wear == this.ropa.falda )
			{
				root.transform.FindChild(this.ropa.pantalon).GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.falda).GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.body).GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.body+"_02").GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.body+"_03").GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.vestido).GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.vestido+"_02").GetComponent<UI2DSprite>().sprite2D = null;
			}

			// A camiseta or rebeca clears the other upper-body garments and the one-piece layers.
			if(wear == this.ropa.camiseta || wear == this.ropa.rebeca )
			{
				root.transform.FindChild(this.ropa.vestido).GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.vestido+"_02").GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.body).GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.body+"_02").GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.body+"_03").GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.camiseta).GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.camiseta+"_02").GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.camiseta+"_03").GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.rebeca).GetComponent<UI2DSprite>().sprite2D = null;
			}

			// Diadema and gorro exclude each other; the body layers are cleared as well.
			if(wear == this.ropa.diadema || wear == this.ropa.gorro )
			{
				root.transform.FindChild(this.ropa.diadema).GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.gorro).GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.body).GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.body+"_02").GetComponent<UI2DSprite>().sprite2D = null;
				root.transform.FindChild(this.ropa.body+"_03").GetComponent<UI2DSprite>().sprite2D = null;
			}


			// The layer's previous sprite and texture are unloaded before the new part is set,
			// freeing the old asset.
			if( sprite_02 != null )
			{
				Resources.UnloadAsset(gameObj_target_02.GetComponent<UI2DSprite>().sprite2D);
				Resources.UnloadAsset(gameObj_target_02.GetComponent<UI2DSprite>().mainTexture);
				
				gameObj_target_02.GetComponent<UI2DSprite>().sprite2D = sprite_02 ;
			}

			if( sprite_03 != null )
			{
				Resources.UnloadAsset(gameObj_target_03.GetComponent<UI2DSprite>().sprite2D);
				Resources.UnloadAsset(gameObj_target_03.GetComponent<UI2DSprite>().mainTexture);

				gameObj_target_03.GetComponent<UI2DSprite>().sprite2D = sprite_03 ;
				// A three-part garment also empties the gorro slot.
				root.transform.FindChild(this.ropa.gorro).GetComponent<UI2DSprite>().sprite2D = null;
			}

			if( this.isCamisetaOcio )
			{
				gameObj_target_03.GetComponent<UI2DSprite>().sprite2D = sprite;
			}
			else
			{
				gameObj_target.GetComponent<UI2DSprite>().sprite2D = sprite ;
			}
			// Resizes the target widget to the native size of its sprite.
			gameObj_target.GetComponent<UI2DSprite>().MakePixelPerfect();

			// Sparkle effect centred on the target slot and destroyed after 2 seconds.
			GameObject destelloNew = Instantiate(Resources.Load("destello_scn5")) as GameObject;
			destelloNew.transform.parent = gameObj_target.transform;
			destelloNew.transform.localScale = Vector3.one;
			destelloNew.transform.localPosition = Vector3.zero;
			GameObject.DestroyObject(destelloNew, 2.0f);

			// A successful dressing removes the tutorial object if it is still in the scene.
			GameObject objTuto = GameObject.Find( "tutorial_dress");
			
			if( objTuto != null )
				Destroy( objTuto );
		}
		
		// Runs on every release: the flag is cleared so a later drop must touch again, the
		// collider regains its size and the item springs back with strength 15.
		base.OnDragDropRelease(surface);

		this.isTouching = false;

		this.boxCollider.size = this.initTam;

		SpringPosition.Begin(this.gameObject, this.posInit, 15f);
	}




	/// <summary>
	/// Only the object named "Collider" counts as a drop target; other contacts leave the flag
	/// unchanged.
	/// </summary>
	private void OnCollisionEnter(Collision collision) 
	{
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
