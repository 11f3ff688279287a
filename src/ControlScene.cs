/*
 * Unloads unused assets, then loads the level index held in nextScene.
 */
using UnityEngine;

public class ControlScene : MonoBehaviour {
	
	protected static int nextScene;

	void Start () {
		Resources.UnloadUnusedAssets();
		Application.LoadLevel(nextScene);
		
	}
	
	void Update () {
	
	}
}
