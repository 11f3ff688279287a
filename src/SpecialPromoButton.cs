/*
 * Button for the special promo popup. It shows a texture handed to it, and on press it records a
 * click and then tries to open the promoted app, falling back to its url. LoadButtonImage applies
 * the texture and raises OnImageLoaded at once, so listeners must subscribe before calling it.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class SpecialPromoButton : MonoBehaviour {

	public delegate void OnImageLoad();
	public event OnImageLoad OnImageLoaded;
	
	public string url;
	public string scheme;
	public bool imageDowloaded;
	
	public UITexture buttonImage;
	
	#region Plugins

	// Basic IOS calls
	//
	[DllImport("__Internal")]
	private static extern void UtilIOSPlugin_SetConnector(string gameObjectName);

	// Type Of native call
	//
	[DllImport("__Internal")]
	private static extern void UtilIOSPlugin_OpenAppWithUrlScheme(string closedMethod, string urlScheme);

	#endregion

	// IMAGE LOAD -------

	public void LoadButtonImage(Texture2D texture)
	{
		buttonImage.mainTexture = texture;
		imageDowloaded = true;
		
		// Send it to the button
		SendOnImageLoaded();
	}
	
	// BUTTON PUSHED ----
	
	public void ButtonPushed()
	{
		AnalyticsManager.GetInstance().TrackNavigationSpecialPopUp(AnalyticsNavigationType.CrossPopUp, AnalyticsSpecialPopUpAction.CLICK, com.CYNORIX.GameManagerFramework.Base.SingletonGameObjectCYNORIX<HomeCollectionManager>.Instance.AppIdForScheme(scheme));

		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
		
		AndroidJavaObject launchIntent = null;
		try
		{
			// scheme is used as an Android package name. Any exception is logged, and url is
			// opened only when no launch intent was obtained.
			launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", scheme);
			currentActivity.Call("startActivity", launchIntent);

		}
		catch(System.Exception e)
		{
			Debug.Log("Error, Adroid app not installed " + e.Message);
		}
		
		if(launchIntent == null)
		{
			Application.OpenURL(url);
		}
	}

	// EVENT CALLBACKS

	public void OpenAppWithUrlSchemeCallback(string response)
	{
		// Expects True or False text; False falls back to url, and any other text makes bool.Parse
		// throw.
		bool urlOpened = bool.Parse(response);
		if(!urlOpened)
		{
			Application.OpenURL(url);
		}
	}

	// Image Loaded -----

	public void SendOnImageLoaded()
	{
		if(OnImageLoaded != null)
		{
			OnImageLoaded();
		}
	}
}
