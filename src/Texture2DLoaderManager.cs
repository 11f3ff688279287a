using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.CYNORIX.GameManagerFramework.Base;

/// <summary>
/// Loads images from the web into textures and keeps each one by url and images version: the same
/// url at the same version is answered from memory, a new version loads afresh. A url asked for again while it
/// loads starts no new download: each distinct callback waiting for it is answered once when it ends.
/// </summary>
public class Texture2DLoaderManager : SingletonGameObjectCYNORIX<Texture2DLoaderManager>
{
	public delegate void TextureLoaded(bool error, Texture2D texture);

	private Dictionary<string, Texture2D> _textures = new Dictionary<string, Texture2D>();
	private Dictionary<string, string> _versions = new Dictionary<string, string>();
	private Dictionary<string, List<TextureLoaded>> _waiting = new Dictionary<string, List<TextureLoaded>>();

	public void GetTexture(string url, string version, TextureLoaded callback)
	{
		Texture2D texture;
		string keptVersion;
		if(_textures.TryGetValue(url, out texture) && texture != null && _versions.TryGetValue(url, out keptVersion) && keptVersion == version)
		{
			callback(false, texture);
			return;
		}
		List<TextureLoaded> waiting;
		if(_waiting.TryGetValue(url, out waiting))
		{
			if(!waiting.Contains(callback))
			{
				waiting.Add(callback);
			}
			return;
		}
		_waiting[url] = new List<TextureLoaded> { callback };
		StartCoroutine(LoadTexture(url, version));
	}

	private IEnumerator LoadTexture(string url, string version)
	{
		WWW www = new WWW(url);
		yield return www;

		Texture2D texture = null;
		if(string.IsNullOrEmpty(www.error))
		{
			texture = www.texture;
		}
		else
		{
			Debug.Log(string.Format("[Texture2DLoaderManager] {0} failed: {1}", url, www.error));
		}
		www.Dispose();

		if(texture != null)
		{
			_textures[url] = texture;
			_versions[url] = version;
		}

		List<TextureLoaded> waiting = _waiting[url];
		_waiting.Remove(url);
		foreach(TextureLoaded callback in waiting)
		{
			// The asker may have gone with its level while the image was loading.
			if(callback.Target is Object && (Object)callback.Target == null)
			{
				continue;
			}
			callback(texture == null, texture);
		}
	}
}
