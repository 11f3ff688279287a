/*
 * Waits each frame until HomeCollectionManager has final buttons. It then instantiates the
 * manager's final template under prefabParentTransform, and templatePrefab now refers to the new
 * instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.CYNORIX.GameManagerFramework.Base;

public class HomeCollection : MonoBehaviour {

    public  GameObject              templatePrefab;
    public  Transform               prefabParentTransform;

    void Start () {
        StartCoroutine ("ConfigurePrefab");
    }

    IEnumerator ConfigurePrefab () {
        while (SingletonGameObjectCYNORIX <HomeCollectionManager>.Instance.GetFinalButtons().Count == 0) {
            yield return null;
        }
        templatePrefab          = Instantiate (SingletonGameObjectCYNORIX <HomeCollectionManager>.Instance.GetFinalTemplate()) as GameObject;
        // SetParent keeps the world position by default, so the anchored position and scale are
        // reset to zero offset and unit scale inside the parent.
        templatePrefab.transform.SetParent (prefabParentTransform);
        templatePrefab.GetComponent <RectTransform> ().anchoredPosition3D       = new Vector3 (0, 0, 0);
        templatePrefab.transform.localScale                                     = new Vector3 (1, 1, 1);
    }
}
