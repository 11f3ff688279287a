/*
 * Counts taps on a valve up to twelve, adding a tensiometro_bola child on each tap and playing an
 * inflate stage on every third tap. show and hide play the appear and disappear animations.
 */
using UnityEngine;

public class ManagerTensiometro : MonoBehaviour {
	
	public Animation valvula;
	private int clicks;
	private int maxValue;
	private GameObject tensiometro;
	private bool isAnimating;
	private bool isVisible;
	
	// analíticas
	private AnalyticsExcluyentChecker analyticsEC;

	void Awake() {
		clicks = 0;
		maxValue = 12;
		tensiometro = GameObject.Find ("UI Root").transform.FindChild("tensiometro").gameObject;
		isVisible = false;
		isAnimating = false;

		// analíticas
		analyticsEC = gameObject.GetComponent<AnalyticsExcluyentChecker>();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnDisable() {
	}

	private void touchValvula() {
		// After the twelfth tap, clicks is -1 and isAnimating blocks taps until
		// finishedTouchValvula. The next tap then resets the animation and counts from 0 to 1.
		// Taps 3, 6, 9 and 12 play tensiometro_inflado_01 to _04.
		if (clicks < maxValue && !isAnimating) {
			if(clicks == -1) {
				clicks++;
				tensiometro.animation.Play("tensiometro_reset");
			}
			clicks ++;
			GameObject go = Resources.Load("tensiometro_bola") as GameObject;
			go = NGUITools.AddChild(this.gameObject, go);
			valvula.Play("tensiometro_inflar");
			if(clicks%3 == 0) {
				int inflateStep = clicks/3;
				tensiometro.animation.Play("tensiometro_inflado_0"+inflateStep.ToString());
				if(clicks >= maxValue) {
					isAnimating = true;
					clicks = -1;
				}
			}
		}
	}
	
	private void finishedTouchValvula() {
		isAnimating = false;
	}

	public void show() {
		isVisible = true;
		clicks = 0;
		tensiometro.animation.Play("tensiometro_aparecer");
		isAnimating = false;
		
		// analíticas
		if(analyticsEC != null) {
			analyticsEC.selectItem();
		}
	}

	public void hide() {
		if (isVisible) {
			tensiometro.animation.Play("tensiometro_desaparecer");
			isVisible = false;
		}
	}
}
