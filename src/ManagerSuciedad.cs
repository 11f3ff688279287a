/*
 * Builds up a dirt sprite over time and lets other objects clean it. While the baby animator's
 * isDressUp is false and the scene root is off scroll page 2, Update adds 0.25 alpha at each
 * interval. cleanSuciedad removes 0.25 per call, and hideSuciedad clears the dirt at once.
 */
using UnityEngine;

public class ManagerSuciedad : MonoBehaviour
{
	private UI2DSprite suciedadSprite;
	private float timeToDirty;
	private bool isShowing;

	Animator animatorBebe;
	UIRootScene4 rootScene;
	// Use this for initialization
	void Awake()
	{
		isShowing = false;
		suciedadSprite = gameObject.GetComponent<UI2DSprite>();
		rootScene = GameObject.Find("UI Root").GetComponent<UIRootScene4>();
	}

	void Start() {
		animatorBebe = GameObject.FindWithTag("nino_negro").GetComponent<Animator>();
	}

	// Update is called once per frame
	void Update ()
	{
		if (!animatorBebe.GetBool("isDressUp") && rootScene.currentScrollPage != 2)
		{
			timeToDirty += Time.deltaTime;
			// The cast truncates, so a step fires only once the timer reaches 41 seconds.
			if ( (int)timeToDirty > 40 )
			{
				timeToDirty = 0;
				// An opaque sprite gets no step, but the timer still restarts.
				if (suciedadSprite.alpha < 1.0f)
				{
					Ensuciar();
				}
			}
		}
	}
	
	void OnEnable () { }
	
	void OnDisable () { }

	public void showSuciedad()
	{
		suciedadSprite.alpha = 1.0f;
		isShowing = true;
	}

	public void hideSuciedad()
	{
		suciedadSprite.alpha = 0.0f;
		isShowing = false;
	}

	public void cleanSuciedad()
	{
		if (isShowing)
		{
			float actualAlpha = suciedadSprite.alpha;
			
			suciedadSprite.alpha = actualAlpha - 0.25f;
			
			// For example, 0.5 drops to 0.25 and stays visible, and the next call gives 0 and
			// clears isShowing.
			if (suciedadSprite.alpha < 0.25f)
			{
				suciedadSprite.alpha = 0.0f;
				isShowing = false;
			}
		}
	}

	public void Ensuciar()
	{
		float actualAlpha = suciedadSprite.alpha;
		
		suciedadSprite.alpha = actualAlpha + 0.25f;
		
		isShowing = true;
	}

	public bool isDirty()
	{
		return isShowing;
	}
}
