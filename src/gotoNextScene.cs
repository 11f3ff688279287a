/*
 * Loads the scene whose build index is one above the current one and records the move as forward
 * in the Singleton.
 */
using UnityEngine;

public class gotoNextScene : MonoBehaviour
{
    public void  goNextScene(){
        Singleton.GetInstance().isPrev = false;
        int currentScene = Application.loadedLevel;
        int nextScene = currentScene + 1;
        Resources.UnloadUnusedAssets();
        Application.LoadLevel(nextScene);
    }
}
