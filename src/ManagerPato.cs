using UnityEngine;

public class ManagerPato : MonoBehaviour
{
	Animator animatorPato;
	// Use this for initialization
	void Start ()
	{
		animatorPato = gameObject.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Plays the duck's scale animation when touched.
	/// </summary>
	void touchPato()
	{
		Debug.Log ("touchPato");
		animatorPato.Play("patoScale");
	}
}
