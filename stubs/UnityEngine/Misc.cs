// Stand-in for the Unity engine (UnityEngine): Time, Debug, Screen, Input, KeyCode, SystemLanguage, the attributes,
// ScriptableObject and TextAsset.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class Time
	{
		public static float time { get { return (float)EngineHost.time; } }
		public static float deltaTime { get; internal set; }
		public static float unscaledTime { get { return (float)EngineHost.unscaledTime; } }
		// the host's clock, not the wall clock: unscaled time of the frames run
		public static float realtimeSinceStartup { get { return (float)EngineHost.unscaledTime; } }
		public static float timeScale { get; set; } = 1;
		public static int frameCount { get; internal set; }
	}

	public class Debug
	{
		public static void Log(object message) { Write(Str(message)); }
		public static void LogWarning(object message) { Write("Warning: " + Str(message)); }
		public static void LogError(object message) { Write("Error: " + Str(message)); }
		public static void LogException(Exception exception) { Write("Exception: " + exception); }
		static string Str(object message) { return message == null ? "Null" : message.ToString(); }
		static void Write(string line)
		{
			EngineHost.Log.Add(line);
			if (EngineHost.EchoLog) Console.WriteLine(line);
		}
	}

	public class Screen
	{
		/// <summary>
		/// The size is fixed at 1080 by 1920 in this stub, while Unity reports the size of the
		/// actual screen or window.
		/// </summary>
		public static int width { get; } = 1080;
		public static int height { get; } = 1920;
	}

	public class Input
	{
		// set by the game; nothing here reads it
		public static bool multiTouchEnabled { set { } }
		// down for one frame after EngineHost.PressKey
		public static bool GetKeyDown(KeyCode key) { return EngineHost.keysDown.Contains(key); }
	}

	public enum KeyCode { Escape = 27 }

	public enum SystemLanguage
	{
		Chinese = 6, English = 10, French = 14, German = 15, Italian = 21, Japanese = 22, Portuguese = 28, Spanish = 34
	}

	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public abstract class PropertyAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			Messages.Send(so, "Awake", null);
			Messages.Send(so, "OnEnable", null);
			return so;
		}
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
	}

	public class TextAsset : Object
	{
		readonly byte[] data;
		internal TextAsset(byte[] bytes) { data = bytes; }
		public string text
		{
			get
			{
				bool bom = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF;
				return bom ? Encoding.UTF8.GetString(data, 3, data.Length - 3) : Encoding.UTF8.GetString(data);
			}
		}
	}
}
