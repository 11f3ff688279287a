/*
 * Replaces this object's UI2DSprite image with the sprite from Sprites/sabanas that is named after
 * the clicked object.
 */
using UnityEngine;

public class ManagerSabana : MonoBehaviour
{
	private string sabanaSelected;
	
	// Use this for initialization
	void Start()
	{
		sabanaSelected = gameObject.GetComponent<UI2DSprite>().sprite2D.name;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void changeSabana(GameObject go)
	{
		// Picking the current name again does nothing, so there is no reload.
		if (sabanaSelected != go.name)
		{
			sabanaSelected = go.name;

			UI2DSprite ui2DSprite = gameObject.GetComponent<UI2DSprite>();

			// Unlike the crib, the old sprite and texture are unloaded before the new one is
			// loaded.
			Resources.UnloadAsset(ui2DSprite.sprite2D);
			Resources.UnloadAsset(ui2DSprite.mainTexture);

			Sprite sprite = Resources.Load<Sprite> ("Sprites/sabanas/" + sabanaSelected);
				
			ui2DSprite.sprite2D = sprite;
		}
	}
}
