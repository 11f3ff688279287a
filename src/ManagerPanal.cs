/*
 * Opens the baby's diaper on tap or drag start, and checkPanalBebe closes it. Opening needs a
 * scroll page other than 2, the first subscene over, and a diaper that is not Removed. The poo
 * sprite is shown only when the status is Dirty.
 */
using UnityEngine;

public class ManagerPanal : UIDragDropItem
{
	private UIRootScene4 root;

	public bool isPanalOpen;

	public statusPanalBebe actualStatus;

	public UI2DSprite cacaSprite;

	public enum statusPanalBebe
	{
		Clean,
		Dirty,
		Removed
	}

	protected override void Start ( ){
		base.Start ( );
		
		actualStatus = statusPanalBebe.Clean;
		// Found by the object name "UI Root", so renaming that object breaks this lookup.
		root = GameObject.Find("UI Root").GetComponent<UIRootScene4>();
	}

	void OnDragStart()
	{
		tapOrDragPanal ();
	}

	void OnTap()
	{
		tapOrDragPanal ();
	}

	public void tapOrDragPanal()
	{
		if( ( root.currentScrollPage != 2) && ( ! root.isFirtSubscene ) && ( actualStatus != statusPanalBebe.Removed ) )
		{
			Debug.Log("ENTRA EN EL PAÑAL CERRADO");
			isPanalOpen = true;
			checkCaca();

			gameObject.GetComponent<Animator>().Play("Abrir");
		}
	}

	public void checkPanalBebe()
	{
		Debug.Log ("checkPanalBebe!!");
		// The close animation plays only if the diaper is open, so repeated calls don't replay it.
		if (isPanalOpen)
		{
			isPanalOpen = false;
			gameObject.GetComponent<Animator>().Play("Cerrar");
		}

	}

	void checkCaca()
	{
		if (actualStatus == statusPanalBebe.Dirty)
		{
			cacaSprite.alpha = 1f;
		}
		else
		{
			cacaSprite.alpha = 0f;
		}
	}
}
