/*
 * Shows a downloadable promotion button once a remote JSON config names a product that has not
 * been bought. Start launches Configure, which fetches the config, waits two seconds and hands the
 * parsed map to parseJsonButton. parseJsonButton copies url and id into the public fields and,
 * when PlayerPrefs holds no nonzero flag under that id, asks RemoteTextureManager for the image.
 * remoteTextureCallback then sets the button's texture, passes the id to its
 * PurchaseProomotionImage and plays the entry animation. Purchase code sets that same flag to 1 on
 * success.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Analytics;
using LitJson;



public class ManagerJsonPromotionImage : MonoBehaviour
{
	
	const string key_url = "url";
	const string key_id = "id";
	Texture2D textureButton;
	bool initialized = false;
	string ImageUrl = null;
	public string url;
	public string idCompra;
	public GameObject button;
	public GameObject fill;
	
	void Start()
	{
		StartCoroutine("Configure");
	}
	
	IEnumerator Configure()
	{
		string configUrl="";
		string response = string.Empty;
		
		
		// The file-time query value changes on every run, so caches do not serve an old config.
		configUrl= "http://content.example/config/PromotionImageAndroid.json?NoCache=" + System.DateTime.Now.ToFileTime();
		
		WWW www = new WWW(configUrl);
		Debug.Log("URL "+configUrl);
		float elapsedTime = 0.0f;
		while (!www.isDone)
		{
			elapsedTime += Time.deltaTime;
			
			// Time.deltaTime is scaled frame time, so this ten-second cap counts game time, not
			// wall-clock time.
			if (elapsedTime >= 10f)
				break;
			
			
			yield return null;
		}
		
		if (!www.isDone || !string.IsNullOrEmpty(www.error))
		{
			Debug.LogError(string.Format("Fail Whale!\n{0}", www.error));
			
		}
		else
		{
			Debug.Log("Correct Remote File!");
			response = www.text;
		}
		
		
		Dictionary<string, string> buttonConf = JsonMapper.ToObject<Dictionary<string, string>>(response);
		
		yield return new WaitForSeconds(2);
		
		parseJsonButton(buttonConf);
		
	}
	
	void parseJsonButton(Dictionary<string, string> config)
	{
		if (config == null)
		{
			return;
		}
		
		string value;
		
		if (config.TryGetValue(key_url, out value))
		{
			url = value;
		}
		
		if (config.TryGetValue(key_id, out value))
		{
			idCompra = value;
		}
		
		
		if (idCompra != null && url !=null ){
			
			// GetInt returns 0 for a missing key, so the image loads only while this product has
			// not been marked bought.
			if(PlayerPrefs.GetInt(idCompra) == 0)
			{
				downloadButtonImage();
			}
		}
		
	}
	
	void downloadButtonImage()
	{
		
		RemoteTextureManager.Instance.GetTexture(url, new RemoteTextureManager.loadedTexture(remoteTextureCallback));
	
	}
	
	void remoteTextureCallback(Texture2D texture, bool isError)
	{
		if (!isError)
		{
			textureButton = texture;
			initialized = true;
			button.GetComponent<UITexture>().mainTexture = textureButton;
			button.GetComponent<PurchaseProomotionImage>().id = idCompra;
			fill.SetActive(true);
			button.SetActive(true);
			button.GetComponent<Animator>().Play("Do_In");

			AnalyticsManager.GetInstance().TrackNavigation(AnalyticsNavigationType.OFFER, idCompra);
		}
	}
	
	
}
