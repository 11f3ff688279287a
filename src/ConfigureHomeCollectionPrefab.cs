/*
 * Fills a home-collection template's buttons from the final button list in HomeCollectionManager.
 * A coroutine waits until that list has entries, then copies each entry's url and scheme onto the
 * matching button. It starts each button's image download and, when one is set, its promotion
 * image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.CYNORIX.GameManagerFramework.Base;

public class ConfigureHomeCollectionPrefab : MonoBehaviour {

    public HomeCollectionPrefabTemplate                 template;
    public List <HCConfigButton>                        buttonsData     = new List <HCConfigButton>();
    public List <HomeCollectionButton>                  buttons         = new List <HomeCollectionButton>();

    void Start () {
        StartCoroutine ("ConfigureButtons");
    }

    IEnumerator ConfigureButtons () {
        // Polls once per frame; if the list stays empty, the coroutine keeps waiting for as long
        // as this component runs.
        while (SingletonGameObjectCYNORIX <HomeCollectionManager>.Instance.GetFinalButtons().Count == 0) {
            yield return null;
        }
        buttonsData             = SingletonGameObjectCYNORIX <HomeCollectionManager>.Instance.GetFinalButtons ();
        int i                   = 0;
        // Buttons are matched by position, so buttons needs at least as many entries as
        // buttonsData; for example, 4 data entries use buttons[0] to buttons[3].
        while (i < buttonsData.Count) {
            buttons[i].url      = buttonsData[i].url;
            buttons[i].scheme   = buttonsData[i].scheme;
            buttons[i].gameObject.GetComponent <HomeCollectionButton>().LoadButtonImage
                (SingletonGameObjectCYNORIX <HomeCollectionManager>.Instance.GetImagePathForButtonType(buttons[i].type) + buttonsData[i].image);
            // Only an exactly empty string skips the promotion image load.
            if (buttonsData[i].promotionImage != string.Empty) {
                buttons[i].gameObject.GetComponent <HomeCollectionButton>().LoadPromotionImage
                (SingletonGameObjectCYNORIX <HomeCollectionManager>.Instance.GetImagePathForPromotion() + buttonsData[i].promotionImage);
            }
            i++;
        }
    }
}
