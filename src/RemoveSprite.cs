using UnityEngine;

public class RemoveSprite : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	
	}
	
	void Start () {
	
		
	}

	/// <summary>
	/// On destroy, unloads the textures and sprites of every child sprite, inactive ones included,
	/// to free memory; it is skipped when this component is disabled.
	/// </summary>
	void OnDestroy() {

		if(enabled) {

			UI2DSprite[] images = GetComponentsInChildren<UI2DSprite>(true);
			foreach(UI2DSprite i in images) {

				if (i != null) {
					
					Resources.UnloadAsset(i.mainTexture);
					Resources.UnloadAsset(i.sprite2D);
				}
			}
		}
	}
}
