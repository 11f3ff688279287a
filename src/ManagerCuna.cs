/*
 * Replaces this object's UI2DSprite image with the sprite from Sprites/cunas that is named after
 * the clicked object.
 */
using UnityEngine;

public class ManagerCuna : MonoBehaviour
{
	private string cunaSelected;

	// Use this for initialization
	void Start()
	{
		cunaSelected = gameObject.GetComponent<UI2DSprite>().sprite2D.name;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void changeCuna(GameObject go)
	{
		// Picking the current name again does nothing, so there is no reload.
		if (cunaSelected != go.name)
		{
			cunaSelected = go.name;

			UI2DSprite ui2DSprite = gameObject.GetComponent<UI2DSprite>();
			
			Sprite sprite = Resources.Load<Sprite> ("Sprites/cunas/" + cunaSelected);

			// The new sprite is loaded first, then the old sprite and texture are unloaded.
			Resources.UnloadAsset(ui2DSprite.sprite2D);
			Resources.UnloadAsset(ui2DSprite.mainTexture);

			ui2DSprite.sprite2D = sprite;
		}
	}
}
