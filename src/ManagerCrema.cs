/*
 * Fades a UI2DSprite in by steps and back out over time. Each showCrema call adds 0.25 alpha and
 * restarts a timer. Once more than two seconds pass without a call, Update runs decrementAlpha,
 * which removes 0.15 and restarts the timer, so the fade repeats every two seconds until the
 * sprite is hidden.
 */
using UnityEngine;

public class ManagerCrema : MonoBehaviour
{
	private UI2DSprite cremaSprite;
	private bool isShowing;

	private float timeToChangeAlpha;

	// Use this for initialization
	void Awake()
	{
		isShowing = false;
		cremaSprite = gameObject.GetComponent<UI2DSprite>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (isShowing)
		{
			timeToChangeAlpha += Time.deltaTime;
			if (timeToChangeAlpha > 2)
			{
				decrementAlpha();
			}
		}
	}

	public void showCrema()
	{
		incrementAlpha();
		isShowing = true;
	}

	public void incrementAlpha()
	{	
		float actualAlpha = cremaSprite.alpha;
		timeToChangeAlpha = 0;
		if (actualAlpha < 1.0f)
		{
			cremaSprite.alpha = actualAlpha + 0.25f;
		}
	}

	public void decrementAlpha()
	{
		timeToChangeAlpha = 0;

		float actualAlpha = cremaSprite.alpha;
		
		if (actualAlpha > 0.0f)
		{
			cremaSprite.alpha = actualAlpha - 0.15f;
		}
		// Tests the alpha read before this call's decrement, so zeroing and hiding happen one step
		// after alpha has fallen below 0.1.
		if (actualAlpha < 0.1f)
		{
			cremaSprite.alpha = 0.0f;
			isShowing = false;
		}
	}
}
