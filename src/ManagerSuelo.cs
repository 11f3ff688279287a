/*
 * Replaces this object's UI2DSprite image with the sprite from Sprites/suelos that is named after
 * the clicked object.
 */
using UnityEngine;

public class ManagerSuelo : MonoBehaviour
{
	private string sueloSelected;
	
	// Use this for initialization
	void Start()
	{
		sueloSelected = gameObject.GetComponent<UI2DSprite>().sprite2D.name;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void changeSuelo(GameObject go)
	{
		// Picking the current name again does nothing, so there is no reload.
		if (sueloSelected != go.name)
		{
			sueloSelected = go.name;
			UI2DSprite ui2DSprite = gameObject.GetComponent<UI2DSprite>();
			
			// The old sprite and texture are unloaded before the new sprite is loaded and
			// assigned.
			Resources.UnloadAsset(ui2DSprite.sprite2D);
			Resources.UnloadAsset(ui2DSprite.mainTexture);

			Sprite sprite = Resources.Load<Sprite> ("Sprites/suelos/" + sueloSelected);
			
			ui2DSprite.sprite2D = sprite;;
		}
	}
}
