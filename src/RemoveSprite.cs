/*
 * On destruction, unloads the texture and sprite of every UI2DSprite beneath this object, inactive
 * ones included, unless this component is disabled.
 */
using UnityEngine;

public class RemoveSprite : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	
	}
	
	void Start () {
	
		
	}

	void OnDestroy() {

		if(enabled) {

			UI2DSprite[] images = GetComponentsInChildren<UI2DSprite>(true);
			foreach(UI2DSprite image in images) {

				if (image != null) {
					
					Resources.UnloadAsset(image.mainTexture);
					Resources.UnloadAsset(image.sprite2D);
				}
			}
		}
	}
}
