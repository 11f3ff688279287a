/*
 * Shows the in-game promo popup image and opens its url when pressed. The image comes from the
 * texture loader, tagged with the manager's images version, only when the manager reports the
 * cached textures as stale; otherwise the cached popup texture is reused. Listeners on
 * OnImageLoaded are told once a texture has been applied.
 */
using UnityEngine;

public class PopupPromoButton : MonoBehaviour {

	public delegate void OnImageLoad();
	public event OnImageLoad OnImageLoaded;
	
	public string url;
	public bool imageDowloaded;

	public UITexture buttonImage;
	
	// IMAGE LOAD -------

	public void LoadButtonImage(string imageUrl)
	{
		if(com.CYNORIX.GameManagerFramework.Base.SingletonGameObjectCYNORIX<HomeCollectionManager>.Instance.ShouldRefreshIngamePromoTextures())
		{
			com.CYNORIX.GameManagerFramework.Base.SingletonGameObjectCYNORIX<Texture2DLoaderManager>.Instance.GetTexture(imageUrl, 
			                                                                                                      com.CYNORIX.GameManagerFramework.Base.SingletonGameObjectCYNORIX<HomeCollectionManager>.Instance.GetImagesVersion(),
			                                                                                                      ImageLoadedCallback);
		}
		else
		{
			// Reuses the cache by calling the callback directly as a success.
			ImageLoadedCallback(false, com.CYNORIX.GameManagerFramework.Base.SingletonGameObjectCYNORIX<HomeCollectionManager>.Instance.GetIngamePopupTexture());
		}
	}

	// BUTTON PUSHED ----

	public void ButtonPushed()
	{
		Application.OpenURL(url);
	}

	// EVENT CALLBACKS

	public void ImageLoadedCallback(bool error, Texture2D texture)
	{
		// A failed load leaves the image, the flag and the cache untouched and raises no event.
		if(!error)
		{
			com.CYNORIX.GameManagerFramework.Base.SingletonGameObjectCYNORIX<HomeCollectionManager>.Instance.SetIngamePopupTexture(texture);
			buttonImage.mainTexture = texture;
			imageDowloaded = true;
			
			// Send it to the button
			SendOnImageLoaded();
		}
	}

	// Image Loaded -----
	
	public void SendOnImageLoaded()
	{
		if(OnImageLoaded != null)
		{
			OnImageLoaded();
		}
	}
}
