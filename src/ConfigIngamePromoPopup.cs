/*
 * Runs the in-game promo pop-up. LoadPopUp reads the promo entry from HomeCollectionManager and
 * passes its store URL and pop-up image path to popupButton. The Show animation then plays once
 * that button reports its image loaded, and the object deactivates itself after hiding.
 */
using UnityEngine;
using com.CYNORIX.GameManagerFramework.Base;

public class ConfigIngamePromoPopup : MonoBehaviour {

    private const string SHOW_ANIM              = "Show";
    private const string HIDE_ANIM              = "Hide";

    public GameObject                       fillBlack;
    public PopupPromoButton                 popupButton;
    public Animator                         animator;
    private IngamePromoButton               _ingamePromoButton;
    private bool                            _imageLoaded    = false;

    void Update () {
        if (!_imageLoaded && popupButton.imageDowloaded) {
            _imageLoaded    = true;
        }
    }

    void OnDestroy () {
        popupButton.OnImageLoaded -= ShowPopUp;
    }
        

    //-----------------------------------
    // PUBLIC
    public void LoadPopUp () {
        _ingamePromoButton  = SingletonGameObjectCYNORIX <HomeCollectionManager>.Instance.GetIngamePromoButton ();
        // Each LoadPopUp call adds one more ShowPopUp handler. OnDestroy removes one, so the
        // button stops calling back into this pop-up once it is gone.
        popupButton.OnImageLoaded   += ShowPopUp;

        popupButton.url     = _ingamePromoButton.url;
        popupButton.LoadButtonImage (
            SingletonGameObjectCYNORIX <HomeCollectionManager>.Instance.GetImagePathForIngamePromoPopUp () + _ingamePromoButton.popUpImage
        );

    }

    public void ShowPopUp () {
        animator.Play (SHOW_ANIM);
    }

    public void HidePopUp () {
        animator.Play (HIDE_ANIM);
    }

    /// <summary>
    /// Only deactivates the object. ConfigIngamePromoButton calls SetActive(true) again before it
    /// calls ShowPopUp.
    /// </summary>
    public void HideAnimationFinished () {
        gameObject.SetActive (false);
    }

    //-----------------------------------
}
