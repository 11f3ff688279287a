using UnityEngine;
using System.Runtime.InteropServices;
using com.CYNORIX.GameManagerFramework.Base;

public class HomeCollectionButton : MonoBehaviour {

    // -------------------------------------
    // DllImports
    [DllImport("__Internal")]
    private static extern void UtilIOSPlugin_SetConnector (string gameObjectName);
    [DllImport ("__Internal")]
    private static extern void UtilIOSPlugin_OpenAppWithUrlScheme (
        string closedMethod,
        string urlScheme
    );
    // -------------------------------------

    public HomeCollectionButtonType type;

    public string                   url;
    public string                   scheme;

    public bool                     imageDowloaded  = false;
    public UnityEngine.UI.Image     buttonImage;
    public UnityEngine.UI.Image     promotionImage;
    public GameObject               spin;
    //--------------------------
    // Private vars
    private Rect                    _rect;
    private Vector2                 _pivot;

    void OnDestroy () {
        if (SingletonGameObjectCYNORIX<RemoteTextureManager>.exists) {
            SingletonGameObjectCYNORIX<RemoteTextureManager>.Instance.Stop ();
        }
    }
    //-------------------------------------
    // PUBLIC

    public void LoadButtonImage (string imageUrl) {
        SingletonGameObjectCYNORIX<Texture2DLoaderManager>.Instance.GetTexture (
            imageUrl,
            SingletonGameObjectCYNORIX<HomeCollectionManager>.Instance.GetImagesVersion (),
            ImageLoadedCallback
        );
    }

    public void LoadPromotionImage (string promoImageUrl) {
        SingletonGameObjectCYNORIX<RemoteTextureManager>.Instance.LoadTexture (promoImageUrl, PromoImageLoadedCallback);
    }

    //--------

    //-----------------------------------
    // CALLBACK
    public void ButtonPushed () {
        #if UNITY_ANDROID && !UNITY_EDITOR
        AndroidJavaClass    unityClass          = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
        AndroidJavaObject   unityActivity       = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject   packageManager      = unityActivity.Call <AndroidJavaObject> ("getPackageManager");
        AndroidJavaObject   launchIntent        = null;

        try {
            launchIntent                        = packageManager.Call <AndroidJavaObject> ("getLaunchIntentForPackage", scheme);
            unityActivity.Call ("startActivity", launchIntent);
        } catch (System.Exception except) {
            UnityEngine.Debug.Log (@"Error, Adroid app not installed " + except.Message);
        }

        if (launchIntent == null) {
            Application.OpenURL (url);
        }
        #elif UNITY_IOS && !UNITY_EDITOR
        UtilIOSPlugin_SetConnector (name);
        UtilIOSPlugin_OpenAppWithUrlScheme ("OpenAppWithUrlSchemeCallback", scheme);
        #endif
    }

    public void ImageLoadedCallback (bool error, Texture2D texture) {
        if (!error) {
            spin.SetActive             (false);

            _rect                       = new Rect (0, 0, texture.width, texture.height);
            _pivot                      = new Vector2 (0.5f, 0.5f);
            buttonImage.sprite          = Sprite.Create(texture, _rect, _pivot);
            imageDowloaded              = true;
        }
    }

    public void PromoImageLoadedCallback(Texture2D texture, bool error) {
        if (!error) {
            promotionImage.enabled          = true;
            _rect                       = new Rect (0, 0, texture.width, texture.height);
            _pivot                      = new Vector2 (0.5f, 0.5f);
            promotionImage.sprite       = Sprite.Create(texture, _rect, _pivot);
        }
    }

    public void OpenAppWithUrlSchemeCallback (string response) {
        bool couldLaunchApp = bool.Parse(response);
        if (!couldLaunchApp) {
            Application.OpenURL (url);
        }
    }
    //-----------------------------------
}
