/*
 * Drives an Animator through its parameters. Update sets a random numAleatorio value every four
 * seconds, and public methods set the flags for pataditas, antojos, Song and fiebre. Random picks
 * pause until randomAnimationFinished clears randomAnimPlaying. The fiebre part adds a prefab
 * under the object tagged padreFiebre and fades it in three steps through checkFiebre. It also
 * swaps the sprites of termBocadillo5 and termBocadillo6 to match.
 */
using UnityEngine;

public class ManagerMadre : MonoBehaviour {
	
	private float timeAfterRandomAnimation;
	private Animator madreAnimator;
	private bool randomAnimPlaying;
	private int randomMax;

	// para las fiebres
	public UI2DSprite termBocadillo5;
	public UI2DSprite termBocadillo6;
	public ManagerVitaminas managerVitaminas;

	// Use this for initialization
	void Start () {
		timeAfterRandomAnimation = 0;
		madreAnimator = this.gameObject.GetComponent<Animator>();
		randomAnimPlaying = false;
		// randomMax is the exclusive upper bound for Random.Range. Values 0 to 2 are drawn when
		// the root has UIRootScene2, and 0 to 1 otherwise.
		if (GameObject.Find ("UI Root").GetComponent<UIRootScene2>()) {
			randomMax = 3;
		} else {	// es si es pasiva
			randomMax = 2;
		}

	}
	
	// Update is called once per frame
	void Update () {
		// No new pick is made until randomAnimationFinished runs, so the cycle waits on that call.
		if (!randomAnimPlaying) {
			timeAfterRandomAnimation += Time.deltaTime;
			// Time is counted only while no random animation is flagged, so each pick comes more
			// than four seconds after the previous one was cleared.
			if (timeAfterRandomAnimation > 4) {
				timeAfterRandomAnimation = 0;
				int numRandom = UnityEngine.Random.Range (0, randomMax);

				madreAnimator.SetInteger ("numAleatorio", numRandom);
				randomAnimPlaying = true;
				Debug.Log("isTransition TRUE");
				madreAnimator.SetBool("isTransition", true);
			}
		}
	}

	private void setExitFromIdleFalse() {
		Debug.Log("setExitFromIdleFalse");
		madreAnimator.SetBool("isTransition", false);
	}

	public void randomAnimationFinished() {
		randomAnimPlaying = false;
	}

	public void activarPataditas() {
		madreAnimator.SetBool ("enablePataditas", true);
	}

	public void desactivarPataditas() {
		madreAnimator.SetBool ("enablePataditas", false);
	}

	public void activarAntojos() {
		madreAnimator.Play ("idle2");
		madreAnimator.SetBool ("tieneAntojos", true);
	}

	public void desactivarAntojos() {
		madreAnimator.SetBool ("tieneAntojos", false);
	}

	public void activarBaile(int index) {
		Debug.Log("activarBaile " +madreAnimator.GetInteger("Song"));
		// A Song value of -1 means no song. Only the first song plays empieza_bailar; later calls
		// just switch the index.
		if(madreAnimator.GetInteger("Song") == -1) {
			madreAnimator.Play("empieza_bailar");
		}
		madreAnimator.SetInteger ("Song", index);
		madreAnimator.SetBool ("tieneAntojos", false);
	}

	public void desactivarBaile() {
		Debug.Log("activarBaile " +madreAnimator.GetInteger("Song"));
		// Stopping also plays empieza_bailar before Song returns to -1.
		madreAnimator.Play("empieza_bailar");
		madreAnimator.SetInteger ("Song", -1);
	}

	/// <summary>
	/// Returns to the defaults: pataditas on, no antojos, Song at -1.
	/// </summary>
	public void resetStatus() {
		madreAnimator.SetBool ("enablePataditas", true);
		madreAnimator.SetBool ("tieneAntojos", false);
		madreAnimator.SetInteger ("Song", -1);
	}

	private void touchMadre() {
		Debug.Log("touchMadre");
		// Touching plays pataditas only while enablePataditas is set, for example after
		// ManagerEstetoscopio calls activarPataditas.
		if (madreAnimator.GetBool("enablePataditas")) {
			madreAnimator.Play ("pataditas");
		}
	}
	// PARA FIEBRE

		public void activarFiebre() {
			madreAnimator.SetBool ("tieneFiebre", true);
		}
		
		public void desactivarFiebre() {
			madreAnimator.SetBool ("tieneFiebre", false);
		}

		private void addFiebre() {
			// The sprites change on every call. The prefab is added, the flag set and the vitamins
			// reset only when padreFiebre has no child, so repeated calls create no second copy.
			changeTermometroBocadilloSprites(true);
			GameObject padreFiebre = GameObject.FindWithTag ("padreFiebre");
			if (padreFiebre.transform.childCount == 0) {
				Debug.Log ("Add Fiebre!!");
				GameObject pFiebre = Resources.Load ("Prefabs/fiebre") as GameObject;
				pFiebre = NGUITools.AddChild (padreFiebre, pFiebre);
				pFiebre.transform.localPosition = Vector3.zero;

				madreAnimator.SetBool ("tieneFiebre", true);
				if (managerVitaminas != null) {
					managerVitaminas.resetVitaminas ();
				}
			}
		}

		private void deleteFiebre() {
			// Guarded by the flag, so the sprites are swapped back only once.
			if (madreAnimator.GetBool ("tieneFiebre")) {
				Debug.Log ("deleteFiebre");
				Destroy (GameObject.FindWithTag ("fiebre"));
				madreAnimator.SetBool ("tieneFiebre", false);
				changeTermometroBocadilloSprites(false);
			}
		}

		public void checkFiebre() {
			Debug.Log ("checkFiebre!!");
			GameObject fiebre = GameObject.FindWithTag ("fiebre");
			if (fiebre != null) {
				Color c = fiebre.GetComponent<UI2DSprite>().color;
				// Alpha steps down one level per call. 1.0 becomes 0.66; 0.66 becomes 0.33 because
				// it is not above 0.66; and 0.33 is deleted because it is not above 0.33.
				if (c.a > 0.66f) {
					c.a = 0.66f;
					fiebre.GetComponent<UI2DSprite>().color = c;
				} else if (c.a > 0.33f) {
					c.a = 0.33f;
					fiebre.GetComponent<UI2DSprite>().color = c;
				} else {
					deleteFiebre ();
				}

				// si se pincha a tope de vitaminas desaparece la fiebre
				if (managerVitaminas.actualValue == 4) {
					deleteFiebre();
				}
			}
		}

		private void changeTermometroBocadilloSprites(bool fiebre) {
			if (fiebre) {
				changeSprite2D(termBocadillo5, "Sprites/digitos_101");
				changeSprite2D(termBocadillo6, "Sprites/digitos_high");
			} else {
				changeSprite2D(termBocadillo5, "Sprites/digitos_98");
				changeSprite2D(termBocadillo6, "Sprites/digitos_safe");
			}
		}

		private void changeSprite2D(UI2DSprite ui2dSprite, string pathNewSprite) {
			// The old sprite and texture are unloaded before the new sprite is loaded from
			// Resources. MakePixelPerfect then resizes the widget to the new sprite.
			Resources.UnloadAsset(ui2dSprite.sprite2D);
			Resources.UnloadAsset(ui2dSprite.mainTexture);
			ui2dSprite.sprite2D = Resources.Load<Sprite>(pathNewSprite);
			ui2dSprite.MakePixelPerfect();
		}
}
