// Stand-in for the Unity engine (UnityEngine): Application (levels from EngineHost.Scenes, platform, paths, URLs).
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

	public class Application
	{
		internal static int level;

		public static int loadedLevel { get { return level; } }
		public static string loadedLevelName { get { string[] s = EngineHost.SceneList; return level < s.Length ? s[level] : ""; } }
		public static bool isPlaying { get { return true; } }
		/// <summary>
		/// Always Android in this stub; Unity reports the platform the player really runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static SystemLanguage systemLanguage { get { return EngineHost.Language; } }
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(EngineHost.PersistentDataPath); return EngineHost.PersistentDataPath; }
		}

		// The load happens at the end of the frame (EngineHost.Frame).
		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= EngineHost.SceneList.Length)
			{
				Debug.LogError("Level '" + index + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			EngineHost.RequestLevel(index);
		}
		public static void LoadLevel(string name)
		{
			int index = Array.IndexOf(EngineHost.SceneList, name);
			if (index < 0) Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			else EngineHost.RequestLevel(index);
		}

		/// <summary>
		/// OpenURL and Quit only log here (Quit also sets a flag); Unity opens the URL and closes
		/// the player.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
		public static void Quit() { Debug.Log("Application.Quit"); EngineHost.QuitRequested = true; }
	}
}
