/*
 * Drives banner and interstitial ads per scene index from a remote JSON configuration. init starts
 * a coroutine that downloads the configuration, giving up after ten seconds, and copies its values
 * over the field defaults; until it finishes, or if it fails, the defaults apply. Callers pass
 * each new scene index to checkAdsBanner and checkAdsIntersital. Whether an interstitial shows
 * depends on an exclusion list, a scene counter and a minimum time gap; it is then shown after a
 * delay through Invoke, which the next scene check cancels. Showing or caching an ad is skipped
 * once the all-content purchase is owned.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using LitJson;
using UnityEngine;

public class ManagerAdvertisements : SingletonGameObject<ManagerAdvertisements>
{
	private const string Url_Ads = "http://ads-config.example/config/adsConfiguration_Android.json";
	/// <summary>
	/// Keys of the configuration object; every value is read as a string and parsed here.
	/// </summary>
	private const string Param_timeToShowAds = "timeToShowAds";
	private const string Param_numberOfScenesBetweenAds = "numberOfScenesBetweenAds";
	private const string Param_interstitialGeneraScene = "interstitialGeneraScene";
	private const string Param_interstitialGeneraUrl = "interstitialGeneraUrl";
	private const string Param_interstitialGeneraImage = "interstitialGeneraImage";
	private const string Param_timeBetweenAds = "timeBetweenAds";
	private const string Param_interstitialInSplash = "interstitialInSplash";
	private const string Param_interstitialInHome = "interstitialInHome";
	private const string Param_interstitialInMommyMedicalCare = "interstitialInMommyMedicalCare";
	private const string Param_interstitialInActivitiesMommy = "interstitialInActivitiesMommy";
	private const string Param_interstitialInBabyCare = "interstitialInBabyCare";
	private const string Param_interstitialInDressUp = "interstitialInDressUp";
	private const string Param_interstitialInBabyShower = "interstitialInBabyShower";
	private const string Param_interstitialInKnit = "interstitialInKnit";
	
	//Constants
	private const int IPAD_BANNER_WIDTH = 728;
	private const int IPAD_BANNER_HEIGHT = 90;
	private const int IPHONE_BANNER_WIDTH = 320;
	private const int IPHONE_BANNER_HEIGHT = 50;
	
	//Variables Web
	private float timeToShowAds = 0;	
	/// <summary>
	/// Zero shows an interstitial on every eligible scene; with 2, the counter goes 0→1→2 on two
	/// scenes and the third shows the ad and resets it, so one ad every third eligible scene.
	/// </summary>
	private int numberOfScenesBetweenAds = 0;		
	private int interstitialGeneraScene = 1;
	private string interstitialGeneraImageUrl;
	/// <summary>
	/// Minimum seconds between interstitials, compared against realtimeSinceStartup.
	/// </summary>
	private float timeBetweenAds = 0;
	/// <summary>
	/// Scene indexes 0 to 7 whose configuration flag is "false".
	/// </summary>
	private List<int> scenesThatNotShowAds = new List<int>();

	//Variables Local
	private bool generaIntersitalReady = false;
	private bool showingBanner = false;
	private int currentScenesBetweenAds = 0;
	/// <summary>
	/// Stays false until scene 1 has been checked, so no interstitial can appear before that.
	/// </summary>
	private bool activateInterstitial = false;
	/// <summary>
	/// Besides tracking the first show, this lets the first ad skip the minimum-gap check.
	/// </summary>
	private bool firstInterstitialLaunched = false;
	private float timeMarkLastAd;
	
	[DllImport ("__Internal", EntryPoint="UtilIOSPlugin_SetConnector")]      
	static extern void UtilIOSPlugin_SetConnector(string gameObjectName);
	[DllImport ("__Internal", EntryPoint="UtilIOSPlugin_GetDeviceScreenSize")]       
	static extern void UtilIOSPlugin_GetDeviceScreenSize(string closedMethod);	
	
	
	public void init()
	{
		// Started by name, so renaming Configure stops it from running without a compile error.
		StartCoroutine("Configure");
	}
	
	public void checkAdsBanner(int scene)
	{		
		// Scenes 0 and 1 hide the banner; elsewhere showingBanner keeps it from being started
		// again on each scene.
		if(scene == 1 || scene == 0)
		{//Shutdown the banners for splash and main menu
			hideAdsBanner();			
		}
		else
		{
			if(!showingBanner)
			{
				showAdsBanner();
			}
		}
	}
	
	
	public void checkAdsIntersital(int scene)
	{
		bool showIntersital = false;
		// Drops an ad still waiting from the previous scene so it cannot appear in this one.
		CancelInvoke("showCacheIntersital");

		// Excluded scenes return before the counter is touched, so they neither show an ad nor
		// count towards the next one.
		// The home scene still allows the later scenes' ads when it shows none itself.
		if(scenesThatNotShowAds.Contains(scene)){	
			if(scene == 1) activateInterstitial = true;
			return;
		}

		if(scene == 0)
		{//Cache Intersital
			// Scene 0 caches an interstitial even though interstitials are not yet activated.
			cacheIntersital();
		}

		if(activateInterstitial)
		{//Not show intersitial until second scene, the splash screen.
			if(numberOfScenesBetweenAds == 0)
			{//Show always
				showIntersital = true;
			}
			else if(currentScenesBetweenAds >= numberOfScenesBetweenAds)
			{//show intersital only in that scene
				showIntersital = true;
				currentScenesBetweenAds = 0;
			}
			else
			{//number of scenes not reached yet
				currentScenesBetweenAds++;
			}

			// Check time from last ad
			if (showIntersital && obtainTimeFromLastAd() < timeBetweenAds)
			{
				showIntersital = false;
			}

			//Show intersitial			
			if(showIntersital && !UIManager.HasBought(UIManager.inAppIDAll))
			{
				intersitialWithDelay();
			}			
		}

		// Done after the check, so the first visit to scene 1 never shows an interstitial itself.
		if (!activateInterstitial && scene == 1)
		{//Allow activate intersital
			activateInterstitial = true;
		}
	}
	

	
	private IEnumerator Configure() 
	{		
		// The file-time value makes each request URL different, so a cached response is not
		// reused.
		string url = Url_Ads+"?NoCache="+System.DateTime.Now.ToFileTime();
		WWW www = new WWW(url);
		
		Debug.Log("URL "+ url);
		
		float elapsedTime = 0.0f;
		
		// Wait for download to complete
		while (!www.isDone) 
		{	
			elapsedTime += Time.deltaTime;
			
			if (elapsedTime >= 10.0f)
				break;
			
			yield return null;
		}
		string response = string.Empty;
		
		// On timeout or error the response stays empty, and parseJsonAdsConf keeps the defaults if
		// the mapping yields null.
		if (!www.isDone || !string.IsNullOrEmpty(www.error)) 
		{
			Debug.LogError(string.Format("Fail Whale!\n{0}", www.error));
		}
		else 
		{
			Debug.Log("Correct Remote File!");
			response = www.text;
		}
		
		Dictionary<string, string> adsConf = JsonMapper.ToObject<Dictionary<string, string>>(response);
		parseJsonAdsConf(adsConf);
		
		//Load IMAGE
		downLoadInterstitialImage();		
	}
	
	private void parseJsonAdsConf(Dictionary<string, string> adsConf)
	{
		if(adsConf == null)
		{//Respond has any error;
			return;
		}

		string valor;
		if(adsConf.TryGetValue(Param_timeToShowAds, out valor))
		{
			// Invariant culture makes "2.5" parse the same whatever the device locale.
			timeToShowAds = float.Parse(valor, System.Globalization.CultureInfo.InvariantCulture);
		}		
		if(adsConf.TryGetValue(Param_numberOfScenesBetweenAds, out valor))
		{
			numberOfScenesBetweenAds = int.Parse(valor);
		}
		if(adsConf.TryGetValue(Param_interstitialGeneraScene, out valor))
		{
			interstitialGeneraScene = int.Parse(valor);
		}
		if(adsConf.TryGetValue(Param_interstitialGeneraImage, out valor))
		{
			interstitialGeneraImageUrl = valor;
		}
		if(adsConf.TryGetValue(Param_timeBetweenAds, out valor))
		{
			timeBetweenAds = float.Parse(valor, System.Globalization.CultureInfo.InvariantCulture);
		}
		parseScenesThatNotShowAds(adsConf);
	}

	private void parseScenesThatNotShowAds(Dictionary<string, string> adsConf)
	{
		if(adsConf == null)
		{//Respond has any error;
			return;
		}

		// Cleared first so a later configuration load replaces the list instead of adding to it.
		scenesThatNotShowAds.Clear();

		string valor;
		if (adsConf.TryGetValue(Param_interstitialInSplash, out valor))
		{
			// Only the exact lowercase "false" excludes a scene; a missing key or any other value
			// leaves it eligible.
			if(valor == "false")
			{//Hide
				scenesThatNotShowAds.Add(0);
			}
		}
		if (adsConf.TryGetValue(Param_interstitialInHome, out valor) && valor == "false"){
			scenesThatNotShowAds.Add(1);
		}
		if (adsConf.TryGetValue(Param_interstitialInMommyMedicalCare, out valor) && valor == "false"){
			scenesThatNotShowAds.Add(2);
		}
		if (adsConf.TryGetValue(Param_interstitialInActivitiesMommy, out valor) && valor == "false"){
			scenesThatNotShowAds.Add(3);
		}
		if (adsConf.TryGetValue(Param_interstitialInBabyCare, out valor) && valor == "false"){
			scenesThatNotShowAds.Add(4);
		}
		if (adsConf.TryGetValue(Param_interstitialInDressUp, out valor) && valor == "false"){
			scenesThatNotShowAds.Add(5);
		}
		if (adsConf.TryGetValue(Param_interstitialInBabyShower, out valor) && valor == "false"){
			scenesThatNotShowAds.Add(6);
		}
		if (adsConf.TryGetValue(Param_interstitialInKnit, out valor) && valor == "false"){
			scenesThatNotShowAds.Add(7);
		}
	}


	private void downLoadInterstitialImage(){
	}
	
	private void remoteTextureCallback(Texture2D texture, bool isError) 
	{
		if (!isError) 
		{			
		} 
	}
	
	private void showAdsBanner()
	{
		// If the purchase is owned, showingBanner stays false, so checkAdsBanner tries again on
		// each later scene.
		if(!UIManager.HasBought(UIManager.inAppIDAll))
		{
			GAdsLibManager.AdSize adSize = GAdsLibManager.AdSize.Android;
			GAdsLibManager.AdPosition position = GAdsLibManager.AdPosition.Bottom;
			GAdsLibManager.StartServingAds(position, adSize, false);
			showingBanner = true;
		}
	}
	
	public void hideAdsBanner()
	{
		GAdsLibManager.StopServingAds();
		showingBanner = false;
	}	
	
	private void showIntersital()
	{
		if(!UIManager.HasBought(UIManager.inAppIDAll)){
			GAdsLibManager.ShowInterstitial();
		}
	}
	
	private void cacheIntersital()
	{		
		Debug.Log("**** cacheIntersital ");
		if(!UIManager.HasBought(UIManager.inAppIDAll)){
			GAdsLibManager.CacheInterstitial();
		}		
	}

	/// <summary>
	/// Called by name through Invoke from intersitialWithDelay.
	/// </summary>
	private void showCacheIntersital()
	{	
		if(!UIManager.HasBought(UIManager.inAppIDAll))
		{
			if (!firstInterstitialLaunched) 
			{
				AnalyticsManager.GetInstance().TrackShowInterstitial();
				firstInterstitialLaunched = true;
			}

			// Recorded before showing, so the gap in obtainTimeFromLastAd is measured from this
			// moment.
			timeMarkLastAd = Time.realtimeSinceStartup;
			AnalyticsManager.GetInstance().TrackNavigation(AnalyticsNavigationType.AD, null);

			GAdsLibManager.ShowCachedInterstitial();

			Debug.Log("++++++++++++++++++------------+++++++++++++++IMPRIME UN INTERSITIAL ");
			// Caches the next interstitial right away so a later show has one ready.
			cacheIntersital();
		}
	}

	private void intersitialWithDelay()
	{
		// timeToShowAds is the delay in seconds, taken from the configuration or zero by default.
		Invoke("showCacheIntersital", timeToShowAds);
	}

	/// <summary>
	/// Obtains the time from last ad.
	/// First ad doesn't get into account...
	/// </summary>
	/// <returns>The time from last ad.</returns>
	private float obtainTimeFromLastAd()
	{
		// Returning timeBetweenAds makes the caller's "less than" test false, so the first ad is
		// never held back by the gap.
		if (!firstInterstitialLaunched)
		{
			return timeBetweenAds;
		}
		else
		{
			return Time.realtimeSinceStartup - timeMarkLastAd;
		}
	}


}
