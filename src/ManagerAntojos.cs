/*
 * Lets the player drag a craving item from a scroll list onto the mother's mouth. While dragging,
 * the list's UIScrollView is off and the item is lifted. Collisions with the object named "Boca"
 * set isTouching. On release, a match with ManagerPensamientoComida's current craving hides it,
 * shows a new one and plays the accept animation; a mismatch plays the reject animation.
 */
using UnityEngine;

public class ManagerAntojos : UIDragDropItem
{
	public ManagerPensamientoComida managerPensamiento;
	GameObject realParent;
	Animator animatorMadre;
	bool isTouching;
	int numAntojoTouched;

	GameObject madre;

	void Awake()
	{
		realParent = transform.parent.gameObject;
	}

	void OnEnable()
	{
	}

	protected override void OnDragDropStart ()
	{
		// The craving number comes from the first two characters of the name once underscores are
		// removed: "3_..." gives 3 and "12..." gives 12. Any other character there makes int.Parse
		// throw.
		string antojoRealName = gameObject.name.Substring(0, 2); //-- Cogemos el nombre del sprite y le extraemos el antojo correspondiente
		antojoRealName = antojoRealName.Replace("_", string.Empty);
		numAntojoTouched = int.Parse(antojoRealName);

		mTrans = transform;

		// The grandparent holds the UIScrollView, which is disabled so the drag does not scroll
		// the list; release turns it back on.
		realParent = mTrans.parent.parent.gameObject;

		realParent.GetComponent<UIScrollView>().enabled = false;
		
		base.OnDragDropStart ();

		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 100, transform.localPosition.z);

		mTrans.collider.enabled = true;
	}

	protected override void OnDragDropRelease (GameObject surface)
	{
		realParent.GetComponent<UIScrollView>().enabled = true;

		Animator anim = GameObject.Find("Madre").GetComponent<Animator>();

		if(isTouching)
		{
			if(!anim.GetCurrentAnimatorStateInfo(0).IsName("acepta_vitaminas"))
			{
				// Item names count from 1, while getNumAntojo returns a 0-based child index, so
				// selected child 2 matches an item named "3_".
				if(numAntojoTouched == (managerPensamiento.getNumAntojo()+1))
				{
					//Acierta.
					
					managerPensamiento.hideAntojo();
					// showAntojo replaces the stored craving with a new random child, so the old
					// one must be hidden before this call.
					managerPensamiento.showAntojo();
					
					GameObject.Find("Madre").GetComponent<Animator>().Play("acepta_vitaminas");
				}
				else
				{
					GameObject.Find("Madre").GetComponent<Animator>().Play("rechaza_vitaminas2");
				}
				isTouching = false;
			}
		}
		base.OnDragDropRelease (surface);
	}
	
	
	
	void OnCollisionEnter(Collision collision) 
	{
		if(collision.transform.name == "Boca")
		{
			isTouching = true;
		}
	}
	void OnCollisionExit(Collision collision) 
	{
		if(collision.transform.name == "Boca")
		{
			isTouching = false;
		}
	}
}
