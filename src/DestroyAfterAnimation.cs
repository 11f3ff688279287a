using UnityEngine;

public class DestroyAfterAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Destroys the object; meant to be called at the end of its animation.
	/// </summary>
	private void finishAnimation() {
		Destroy (this.gameObject);
	}
}
