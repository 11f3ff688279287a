/*
 * Loads scene index 1 when finishFadeOut is invoked.
 */
using UnityEngine;

public class Splash : MonoBehaviour {

    public UIManager managerRoot;

    private void finishFadeOut() {
        Application.LoadLevel(1);
    }
}
