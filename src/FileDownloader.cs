using System;
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Downloads a text file from a server folder, keeps a copy of it on the device and answers from that
/// copy when the server cannot be reached.
/// </summary>
public static class FileDownloader
{
	/// <summary>
	/// error: no content could be had. failName: the file that failed, empty on success. response: the
	/// content. readFromServer: true when it came from the server, false when from the saved copy.
	/// </summary>
	public delegate void DownloadFinished(bool error, string failName, string response, bool readFromServer);

	private const float TIME_OUT = 10.0f;

	/// <summary>
	/// A coroutine: downloads url/fileName. addNoCache appends a changing query so no cache answers;
	/// saveCopy keeps what the server sent under Application.persistentDataPath; readCopyOnFail answers
	/// from that copy when the server fails or takes more than TIME_OUT seconds.
	/// </summary>
	public static IEnumerator DownloadFile(string url, string fileName, DownloadFinished callback, bool addNoCache, bool saveCopy, bool readCopyOnFail)
	{
		string fileUrl = url + "/" + fileName;
		if(addNoCache)
		{
			fileUrl += "?NoCache=" + DateTime.Now.ToFileTime();
		}
		string copyPath = Path.Combine(Application.persistentDataPath, fileName);

		WWW www = new WWW(fileUrl);
		float elapsedTime = 0.0f;
		while(!www.isDone && elapsedTime < TIME_OUT)
		{
			elapsedTime += Time.deltaTime;
			yield return null;
		}

		if(www.isDone && string.IsNullOrEmpty(www.error))
		{
			string response = www.text;
			www.Dispose();
			if(saveCopy)
			{
				try
				{
					IOUtils.WriteFile(copyPath, response);
				}
				catch(Exception e)
				{
					Debug.LogWarning(string.Format("[FileDownloader] Could not keep {0}: {1}", copyPath, e.Message));
				}
			}
			callback(false, string.Empty, response, true);
		}
		else
		{
			Debug.Log(string.Format("[FileDownloader] {0} failed: {1}", fileUrl, www.isDone ? www.error : "time out"));
			www.Dispose();
			if(readCopyOnFail && File.Exists(copyPath))
			{
				callback(false, string.Empty, File.ReadAllText(copyPath), false);
			}
			else
			{
				callback(true, fileName, string.Empty, false);
			}
		}
	}
}
