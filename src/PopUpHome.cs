/*
 * Slides the child popUp to local y 150 on Start. On cancel it slides popUp back to its recorded
 * start y, then destroys the whole object.
 */
using UnityEngine;

public class PopUpHome : MonoBehaviour {

	protected float positionInitial;
	protected float positionFinish;
	protected GameObject popUp;

	void Awake() {
		positionFinish = 150;
		popUp = gameObject.transform.FindChild("popUp").gameObject;
		positionInitial = popUp.transform.localPosition.y;
	}

	// Use this for initialization
	void Start () {
		entrar ();
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	private void entrar() {
		iTween.MoveTo (popUp, iTween.Hash ("y", positionFinish, "time", 0.7f, "islocal", true, "easetype", "easeOutBack"));
	}

	protected virtual void touchCancel () {
		// destroyObject is the tween's completion callback, so destruction waits for the 0.5
		// second exit.
		iTween.MoveTo(popUp, iTween.Hash("y", positionInitial, "time", 0.5f, "islocal", true, "easetype", "easeInBack", "oncomplete", "destroyObject", "oncompletetarget", this.gameObject));
	}

	protected virtual void destroyObject() {
		Destroy(gameObject);
	}
	
	protected virtual void touchConfirm () {
		Application.LoadLevel(1);
	}

	/// <summary>
	/// Replaces the text of the label at popUp/text.
	/// </summary>
	private void setText(string newText) {
		UILabel label = gameObject.transform.FindChild("popUp/text").GetComponent<UILabel>();
		label.text = newText;
	}
}
