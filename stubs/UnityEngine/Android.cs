// Stand-in for the Unity engine (UnityEngine): the device's side. SystemInfo's device id, and the Java
// bridge answering only the calls the game makes: the activity, its package manager, launch intents
// for the apps the host says are installed (EngineHost.InstalledApps), starting one (logged) and the
// device's time zone. Any other call fails as a missing Java method does.
using System;
using System.IO;

namespace UnityEngine
{
	public static class SystemInfo
	{
		// Made once and kept in the save folder, as a device keeps its id.
		public static string deviceUniqueIdentifier
		{
			get
			{
				string file = Path.Combine(EngineHost.PersistentDataPath, "device_id.txt");
				string id = File.Exists(file) ? File.ReadAllText(file).Trim() : "";
				if (id.Length == 0)
				{
					id = Guid.NewGuid().ToString("N");
					Directory.CreateDirectory(EngineHost.PersistentDataPath);
					File.WriteAllText(file, id);
				}
				return id;
			}
		}
	}

	public class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message) { }
	}

	public class AndroidJavaObject
	{
		private readonly string className;
		private readonly object value;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			value = args != null && args.Length > 0 ? args[0] : null;
		}

		private object Answer(string method, object[] args)
		{
			if (args == null)
				args = new object[] { null };
			if (method == "getPackageManager")
				return new AndroidJavaObject("android.content.pm.PackageManager");
			if (method == "getLaunchIntentForPackage" && className == "android.content.pm.PackageManager")
			{
				string package = args.Length > 0 ? args[0] as string : null;
				bool installed = package != null && EngineHost.InstalledApps != null && EngineHost.InstalledApps.Contains(package);
				return installed ? new AndroidJavaObject("android.content.Intent", package) : null;
			}
			if (method == "startActivity" && className == "android.app.Activity")
			{
				AndroidJavaObject intent = args.Length > 0 ? args[0] as AndroidJavaObject : null;
				if (intent == null)
					throw new AndroidJavaException("java.lang.NullPointerException: startActivity with a null intent");
				Debug.Log("startActivity " + intent.value);
				return null;
			}
			if (method == "getDeviceTimeZone")
				return TimeZoneInfo.Local.Id;
			if (method == "currentActivity" && className == "com.unity3d.player.UnityPlayer")
				return new AndroidJavaObject("android.app.Activity");
			throw new AndroidJavaException("java.lang.NoSuchMethodError: " + className + "." + method);
		}

		public void Call(string methodName, params object[] args)
		{
			Answer(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return (T)Answer(methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return (T)Answer(methodName, args);
		}

		public T GetStatic<T>(string fieldName)
		{
			return (T)Answer(fieldName, new object[0]);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
