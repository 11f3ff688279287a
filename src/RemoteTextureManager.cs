/*
 * Downloads images by URL on a shared singleton and hands each result to a callback. The public
 * calls store the URL in _path and start a coroutine. The coroutine reads _path when it creates
 * its request, which happens before StartCoroutine returns, so back-to-back calls each get their
 * own URL. Callbacks receive the texture with false, or null with true when the request reports an
 * error, and Stop cancels every pending download at once.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using com.CYNORIX.GameManagerFramework.Base;

public class RemoteTextureManager : SingletonGameObjectCYNORIX<RemoteTextureManager>
{
	public delegate void loadedTexture(Texture2D texture, bool isError);
	public delegate void loadedTextureForButton(Texture2D texture, bool isError, GameObject button);
	private string _path;

	public override void Initialize()
	{

	}

	public void LoadTexture(string path, loadedTexture callback)
	{
		_path = path;
		StartCoroutine("LoadTex", callback);
	}

	/// <summary>
	/// Behaves the same as LoadTexture.
	/// </summary>
	public void GetTexture(string path, loadedTexture callback)
	{
		_path = path;
		StartCoroutine("LoadTex", callback);
	}

	public void GetTextureForButton(string path, loadedTextureForButton callback, GameObject button)
	{
		_path = path;
		StartCoroutine(LoadTexForButton(callback, button));
	}

	IEnumerator LoadTex(loadedTexture callback)
	{
		// Start a download of the given URL
		
		WWW www = new WWW(_path);
		// wait until the download is done
		yield return www;
		// assign the downloaded image to sprite
		
		if(!string.IsNullOrEmpty(www.error))
		{
			callback(null, true);
			Debug.Log("Load TExError: "+ www.error);
		}
		else
		{
			Debug.Log("Load TEx2 " + www.texture);
			Texture2D downloadedTexture = null;
			// LoadImageIntoTexture replaces the contents and size with those of the downloaded
			// image, so 512x512 is only the starting size; the texture has no mipmaps.
			downloadedTexture = new Texture2D(512, 512, TextureFormat.ARGB32, false);
			downloadedTexture.filterMode = FilterMode.Trilinear;//optional
			downloadedTexture.wrapMode = TextureWrapMode.Clamp;
			www.LoadImageIntoTexture(downloadedTexture);
			
			if ( downloadedTexture == null){
				Debug.Log ("Can't find downloadedTexture");
				callback(null, true);
			} else {
				Debug.Log ("Find downloadedTexture");
			}
			
			downloadedTexture.Apply();
			callback(downloadedTexture, false);
		}

		www.Dispose();
		
	}
	
	/// <summary>
	/// Same as LoadTex, but it passes the button back to the callback so one handler can serve many
	/// buttons, and it keeps the texture's default filter and wrap modes.
	/// </summary>
	IEnumerator LoadTexForButton(loadedTextureForButton callback, GameObject button)
	{
		// Start a download of the given URL
		
		WWW www = new WWW(_path);
		// wait until the download is done
		yield return www;
		// assign the downloaded image to sprite
		
		if(!string.IsNullOrEmpty(www.error))
		{
			callback(null, true, button);
			Debug.Log("Load TExError: "+ www.error);
		}
		else
		{
			Texture2D downloadedTexture = null;
			downloadedTexture = new Texture2D(512, 512, TextureFormat.ARGB32, false);
			www.LoadImageIntoTexture(downloadedTexture);
			
			if ( downloadedTexture == null){
				Debug.Log ("Can't find downloadedTexture");
				callback(null, true, button);
			} else {
				Debug.Log ("Find downloadedTexture");
			}
			
			downloadedTexture.Apply();
			callback(downloadedTexture, false, button);
		}

		www.Dispose();
		
	}

	public void Stop()
	{
		StopAllCoroutines();
	}

}
