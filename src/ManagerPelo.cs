/*
 * Tracks hair messiness from 0 to 3 and shows it through sprites whose names end in the level
 * digit.
 */
using UnityEngine;

public class ManagerPelo : MonoBehaviour
{	
	UI2DSprite ui2DSpriteComponent;

	public enum PeloStates
	{
		Peinado,
		Despeinado
	}

	// Private variables
	private int despeinadoLevel;

	// Use this for initialization
	void Awake()
	{
		ui2DSpriteComponent = gameObject.GetComponent<UI2DSprite>();
	}

	public void changePelo (PeloStates newState)
	{
		if (newState == PeloStates.Despeinado)
		{
			incrementDespeinadoLevel();
			ui2DSpriteComponent.alpha = 1.0f;
		}
		else
		{
			decrementDespeinadoLevel();
			// The sprite is hidden only at level 0. Otherwise it stays visible and switches to the
			// lower level's sprite.
			if (despeinadoLevel == 0)
			{
				ui2DSpriteComponent.alpha = 0.0f;
			}
		}

		if ( despeinadoLevel > 0)
		{
			refreshDespeinadoTexture();
		}
	}

	void incrementDespeinadoLevel()
	{
		// Capped at 3, so messing hair that is already at the top only reloads the same sprite.
		if (despeinadoLevel < 3)
		{
			despeinadoLevel++;
		}
	}

	void decrementDespeinadoLevel()
	{
		if (despeinadoLevel > 0)
		{
			despeinadoLevel--;
		}

	}

	void refreshDespeinadoTexture()
	{
		string completeName = ui2DSpriteComponent.sprite2D.name;
		// Drops the last character of the current sprite name and appends the level. For example,
		// pelo2 at level 3 becomes pelo3, which assumes a single trailing digit.
		string baseName = completeName.Substring(0, completeName.Length - 1);

		string newName = baseName + despeinadoLevel.ToString();

		Sprite sprite = Resources.Load<Sprite> ("Sprites/bebes/" + newName);
		
		ui2DSpriteComponent.sprite2D = sprite;
		ui2DSpriteComponent.MakePixelPerfect();
	}
}
