/*
 * Shows a randomly configured cross-promotion pop-up. LoadPopUp asks HomeCollectionManager for a
 * special pop-up entry and, if there is one, requests its image through Texture2DLoaderManager
 * using the shared images version. A successful load marks the pop-up loaded in the manager,
 * activates this object, and hands the URL, scheme and texture to popupButton. Its image-loaded
 * event then triggers ShowPopUp, and both showing and hiding are reported to analytics.
 */
using UnityEngine;
using com.CYNORIX.GameManagerFramework.Base;

public class ConfigSpecialPromoPopUp : MonoBehaviour {

    private const string SHOW_ANIM              = "Show";
    private const string HIDE_ANIM              = "Hide";

    public GameObject                       fillBlack;
    public SpecialPromoButton               popupButton;
    public Animator                         animator;
    private SpecialPromoPopUp               _specialPromoPopUp;
    void OnDestroy () {
        popupButton.OnImageLoaded -= ShowPopUp;
    }

    //-----------------------------------
    // PUBLIC
    public void LoadPopUp () {
        _specialPromoPopUp  = SingletonGameObjectCYNORIX <HomeCollectionManager>.Instance.GetSpecialPromoPopUp ();

        // When no special pop-up is configured, no texture is requested and ImageLoadedCallback
        // never runs.
        if (_specialPromoPopUp != null) {
            SingletonGameObjectCYNORIX<Texture2DLoaderManager>.Instance.GetTexture (
                SingletonGameObjectCYNORIX <HomeCollectionManager>.Instance.GetImagePathForSpecialPromoPopUp () + _specialPromoPopUp.image,
                SingletonGameObjectCYNORIX <HomeCollectionManager>.Instance.GetImagesVersion (),
                ImageLoadedCallback
            );
        }
    }

    public void ShowPopUp () {
        animator.Play (SHOW_ANIM);
        // Showing records VIEW and hiding records IGNORE, both keyed by the app id that
        // HomeCollectionManager maps from the entry's scheme. Both read _specialPromoPopUp, which
        // is already set before ShowPopUp is subscribed.
        AnalyticsManager.GetInstance().TrackNavigationSpecialPopUp (
            AnalyticsNavigationType.CrossPopUp,
            AnalyticsSpecialPopUpAction.VIEW,
            SingletonGameObjectCYNORIX <HomeCollectionManager>.Instance.AppIdForScheme (_specialPromoPopUp.scheme)
        );
    }

    public void HidePopUp () {
        animator.Play (HIDE_ANIM);
        AnalyticsManager.GetInstance().TrackNavigationSpecialPopUp (
            AnalyticsNavigationType.CrossPopUp,
            AnalyticsSpecialPopUpAction.IGNORE, 
            SingletonGameObjectCYNORIX <HomeCollectionManager>.Instance.AppIdForScheme (_specialPromoPopUp.scheme)
        );
    }

    public void HideAnimationFinished () {
        gameObject.SetActive (false);
    }
    //-----------------------------------
    // CALLBACKS
    public void ImageLoadedCallback (bool error, Texture2D texture) {
        // On a load error nothing changes: the pop-up is neither marked loaded nor activated.
        if (!error) {
            SingletonGameObjectCYNORIX <HomeCollectionManager>.Instance.SetSpecialPopUpLoaded (true);
            // Activation happens only here, so a pop-up whose image failed to load never becomes
            // active through this code.
            gameObject.SetActive (true);
            popupButton.OnImageLoaded   += ShowPopUp;
            popupButton.url             = _specialPromoPopUp.url;
            popupButton.scheme          = _specialPromoPopUp.scheme;
            popupButton.LoadButtonImage (texture);
        }
    }
    //-----------------------------------
}
