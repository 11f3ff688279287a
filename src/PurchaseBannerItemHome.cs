/*
 * Shows or removes a home-screen banner based on a remote config and the player's country. Each
 * OnEnable starts getBannerInfo, which fetches the config with a cache-busting query and parses it
 * into section maps. It reads the bannerConf section into enableBanner, allCountries and the
 * UIManager banner URL. It then starts downloadXML, which looks up the country code from a
 * location service and calls checkBanner to activate or destroy bannerGO.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class PurchaseBannerItemHome : MonoBehaviour
{
	Payment paymentButton;
	public Dictionary<string, Dictionary<string, string>> bannerConf;
	string bannerConfKey = "bannerConf";
	string countriesConfKey = "countriesConf";
	bool enableBanner;
	bool allCountries;


	public UIManager uiroot;
	string countryCode;
	public GameObject bannerGO;

	void OnEnable()
	{
		StartCoroutine("getBannerInfo");
	}

	IEnumerator getBannerInfo()
	{
		string url="";
		string response = string.Empty;


		url= "http://content.example/config/bannerconf.json?NoCache=" + System.DateTime.Now.ToFileTime();

		WWW www = new WWW(url);
		Debug.Log("URL "+url);
		float elapsedTime = 0.0f;
		while (!www.isDone)
		{
			elapsedTime += Time.deltaTime;
			
			// Gives up after ten seconds of scaled frame time and logs the failure.
			if (elapsedTime >= 10f)
				break;
			
			
			yield return null;
		}

		if (!www.isDone || !string.IsNullOrEmpty(www.error))
		{
			Debug.Log("fallo al descargar json del banner");
		}
		else
		{
			Debug.Log("Correct Remote File!");
			response = www.text;
		}
		www.Dispose();
		
		
		bannerConf = JsonMapper.ToObject<Dictionary<string, Dictionary<string,string>>>(response);

		parseJsonBannerConf();
		
	}
	
	void parseJsonBannerConf()
	{
		Dictionary<string, string> bannerConfKeys;
		if (bannerConf != null && bannerConf.TryGetValue(bannerConfKey, out bannerConfKeys))
		{
			string value;
			bannerConfKeys.TryGetValue("enable", out value);
			// Only the exact string "1" turns this on; a missing key leaves value null, which
			// counts as off.
			enableBanner = value == "1" ? true : false;

			bannerConfKeys.TryGetValue("allCountries", out value);
			allCountries = value == "1" ? true : false;

			bannerConfKeys.TryGetValue("url", out value);
		
			if(uiroot != null){
				uiroot.bannerMNB2url = value;
			}
		}
		countryFilterCheck();
	}

	void checkBanner()
	{
		bool authorisedCountry = false;
		if(!string.IsNullOrEmpty(countryCode) && bannerConf != null){
			Dictionary<string, string> countries;
			bannerConf.TryGetValue(countriesConfKey, out countries);
			authorisedCountry = countries != null && countries.ContainsValue(countryCode);
		}

		// Example: enable "1", allCountries "0", countriesConf {"a":"ES"} and country "ES" make
		// authorisedCountry true, so the banner is activated; with country "FR" it is destroyed.
		// Only the values of countriesConf are matched, not its keys.
		bool enableAtCountry = allCountries == true || authorisedCountry == true ? true : false;
		if(enableBanner == false || enableBanner == true && enableAtCountry == false)
		{
			Destroy(bannerGO);
		}
		else
		{
			bannerGO.SetActive(true);
		}

	}
	
	bool countryFilterCheck()
	{
		bool authorisedCountry = false;
		
		string url = "http://ipinfo.io/json";

		StartCoroutine("downloadXML", url);

		// The check finishes later in downloadXML, so the value returned here stays at its initial
		// false.
		return authorisedCountry;
		
	}

	IEnumerator downloadXML(string url){

		WWW download = new WWW(url);
		yield return download;
		if(download.error == null){

			Dictionary<string, string> responseJson = JsonMapper.ToObject<Dictionary<string, string>>(download.text);
			responseJson.TryGetValue("country", out countryCode);

		}
		download.Dispose();

		// Runs even when the lookup failed; countryCode then stays unset, and only allCountries
		// can show the banner.
		checkBanner();
	}

}
