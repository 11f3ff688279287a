/*
 * Holds an interstitial texture. Closing destroys the whole GameObject, while Start and click do
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class GeneraInterstitial : MonoBehaviour {
	public UITexture            interstitialTexture;

	void Start () {
		
	}
	
	public void OnClickInterstitial(){
		
	}
	
	public void OnCloseInterstitial(){
		Destroy(this.gameObject);
	}
}
