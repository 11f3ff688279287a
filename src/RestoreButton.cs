using UnityEngine;

public class RestoreButton : MonoBehaviour {
    public GameObject text;

	// Use this for initialization
	void Start () {

        text.SetActive(false);
        this.GetComponent<BoxCollider>().enabled = false;
        this.GetComponent<UI2DSprite>().enabled = false;
        this.GetComponent<UIButtonMessage>().enabled = false;

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
