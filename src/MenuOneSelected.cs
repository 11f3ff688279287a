/*
 * Keeps at most one of its buttons shown as selected through their ActivatePressed components;
 * indexSelected is -2 before setup, -1 when nothing is selected, and otherwise the selected
 * button's index.
 */
using UnityEngine;

public class MenuOneSelected : MonoBehaviour {


	public GameObject[] buttons;

	public int indexSelected;


	public Animation tutorial;


	void Awake()
	{
		this.indexSelected = -2;
		unselectAll();

	}

	public void unselectAll()
	{
		// Only the first call, from Awake, resets every button; later calls reset just the
		// previously selected one.
		if( this.indexSelected == -2 )
		{
			for( int i = 0; i < buttons.Length; i ++ )
			{
				buttons[i].GetComponent<ActivatePressed>().Selected(false);
			}
		}
		else if( this.indexSelected != -1 )
		{
			buttons[this.indexSelected].GetComponent<ActivatePressed>().Selected(false);
		}


		this.indexSelected = -1;


	}

	public void selectIndex( int newIndex )
	{

		this.unselectAll();


		this.indexSelected = newIndex;

		// The tutorial animation replays on every selection, including -1.
		if( this.tutorial != null )
		{
			this.tutorial.enabled = true;
			this.tutorial.Play();
		}


		if( newIndex != -1 )
		{
			buttons[this.indexSelected].GetComponent<ActivatePressed>().Selected(true);
		}

	}

}
