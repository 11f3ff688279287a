using UnityEngine;

public class StartAds : MonoBehaviour
{

    public string adsConfigUrl;

	// Use this for initialization
	void Start ()
    {
        // The config is loaded once, when this object starts, from the URL set in the Inspector.
        GAdsLibManager.LoadAdsConfig(adsConfigUrl);
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
