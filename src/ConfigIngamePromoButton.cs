using UnityEngine;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using com.CYNORIX.GameManagerFramework.Base;

public class ConfigIngamePromoButton : MonoBehaviour {

    private const float OFFSET_X_HOME       = -10;
    private const float OFFSET_X_ACTIVITY   = 88;
    private const float OFFSET_Y_HOME       = -215;
    private const float OFFSET_Y_ACTVITY    = -205;

    private const string ANIMATION_SHOW = "Show";
    private const string ANIMATION_HIDE = "Hide";
    private const string ANIMATION_IDLE = "Idle";

    private List <string>    KEY_SCENES     = new List<string>() {
        "Scene2CuidadosMedicos",
        "Scene3ActividadesPremama",
        "Scene4CunitaBebe",
        "Scene5DessUp",
        "Scene6Finish",
        "Scene3bActividadesPremama"
    };

    [HideInInspector]
    public bool                     imageDowloaded  = false;
    public UITexture                buttonImage;
    public RectTransform            parentRect;
    public ConfigIngamePromoPopup   popup;

    private IngamePromoButton       _ingamePromoButton;
    private Animator                _animator;
	private bool                    _isHidden       = false;

    // -------------------------------------
    // DllImports
    [DllImport("__Internal")]
    private static extern void      UtilIOSPlugin_SetConnector (string gameObjectName);
    [DllImport ("__Internal")]
    private static extern void      UtilIOSPlugin_OpenAppWithUrlScheme (
        string closedMethod,
        string urlScheme
    );
    // -------------------------------------

    void Start () {
        if (ShouldShowIngamePromoButton ()) {
            _animator   = GetComponent <Animator> ();
            LoadIngamePromoButton ();
        } else {
            Destroy (gameObject);
        }
    }

    public void LoadIngamePromoButton () {
        _ingamePromoButton  = SingletonGameObjectCYNORIX <HomeCollectionManager>.Instance.GetIngamePromoButton ();
        SetButtonPosition (_ingamePromoButton.position);
        popup.LoadPopUp ();
        if (SingletonGameObjectCYNORIX <HomeCollectionManager>.Instance.ShouldRefreshIngamePromoTextures ()) {
            SingletonGameObjectCYNORIX<Texture2DLoaderManager>.Instance.GetTexture (
                SingletonGameObjectCYNORIX <HomeCollectionManager>.Instance.GetImagePathForIngamePromoButton () + _ingamePromoButton.image,
                SingletonGameObjectCYNORIX <HomeCollectionManager>.Instance.GetImagesVersion (),
                ImageLoadedCallback
            );
        } else {
            ImageLoadedCallback (false, SingletonGameObjectCYNORIX <HomeCollectionManager>.Instance.GetIngamePromoTexture ());
        }
    }

    public void ButtonPushed () {
        #if UNITY_ANDROID && !UNITY_EDITOR
        AndroidJavaClass    unityClass          = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
        AndroidJavaObject   unityActivity       = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject   packageManager      = unityActivity.Call <AndroidJavaObject> ("getPackageManager");
        AndroidJavaObject   launchIntent        = null;

        try {
            launchIntent                        = packageManager.Call <AndroidJavaObject> ("getLaunchIntentForPackage", _ingamePromoButton.scheme);
            unityActivity.Call ("startActivity", launchIntent);
        } catch (System.Exception except) {
            UnityEngine.Debug.Log (@"Error, Adroid app not installed " + except.Message);
        }

        if (launchIntent == null) {
            LaunchOpenPopUpEvent ();
        }
        #elif UNITY_IOS && !UNITY_EDITOR
        UtilIOSPlugin_SetConnector (name);
        UtilIOSPlugin_OpenAppWithUrlScheme ("OpenAppWithUrlSchemeCallback", _ingamePromoButton.scheme);
        #endif
    }

    public void StartIdleAnimation () {
        if (imageDowloaded) {
            _animator.Play (ANIMATION_IDLE);
        }
    }

    public void HideButton () {
        if (imageDowloaded) {
            _animator.Play (ANIMATION_HIDE);
			_isHidden = true;
        }
    }

    public void ShowButton () {
        if (imageDowloaded) {
            _animator.Play (ANIMATION_SHOW);
			_isHidden = false;
        }
    }

    public void SetButtonPosition (IngamePromoButtonPosition position) {
        float offsetX       = position == IngamePromoButtonPosition.HOME ? OFFSET_X_HOME : OFFSET_X_ACTIVITY;
        float offsetY       = position == IngamePromoButtonPosition.HOME ? OFFSET_Y_HOME : OFFSET_Y_ACTVITY;
        Vector2 offset      = new Vector2 (offsetX, offsetY);
        parentRect.anchoredPosition = offset;
    }

    //--------------------------------------
    // PRIVATE
    private void LaunchOpenPopUpEvent () {
        popup.gameObject.SetActive (true);
        popup.ShowPopUp ();
        AnalyticsManager.GetInstance ().TrackNavigation (
            AnalyticsNavigationType.BTN, 
            SingletonGameObjectCYNORIX <HomeCollectionManager>.Instance.AppIdForScheme (_ingamePromoButton.scheme)
        );
    }

    private bool ShouldShowIngamePromoButton () {
        return SingletonGameObjectCYNORIX <HomeCollectionManager>.Instance.currentConfig.ingamePromoActive
        && KEY_SCENES.Contains (Application.loadedLevelName);
    }
    //--------------------------------------
    // CALLBACKS
    public void ImageLoadedCallback (bool error, Texture2D texture) {
        if (!error) {
            SingletonGameObjectCYNORIX <HomeCollectionManager>.Instance.SetIngamePromoTexture (texture);
            buttonImage.mainTexture     = texture;
            imageDowloaded              = true;
            ShowButton ();
        }
    }

    public void OpenAppWithUrlSchemeCallback (string response) {
        bool couldLaunchApp = bool.Parse(response);
        if (!couldLaunchApp) {
            LaunchOpenPopUpEvent ();
        }
    }
    //--------------------------------------
}
