// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK): sends nothing; keeps the build it was started with and the
// design events sent, and logs them.
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK
{
	public class Settings : ScriptableObject
	{
		public string[] Build;
	}

	public static class GameAnalytics
	{
		public static string Build;
		public static readonly List<(string eventName, float? value)> DesignEvents = new List<(string eventName, float? value)>();

		/// <summary>Starts with the settings' first build version (null settings: no build).</summary>
		public static void Initialize(Settings settings)
		{
			Build = (settings != null && settings.Build != null && settings.Build.Length > 0) ? settings.Build[0] : null;
			Debug.Log("[GameAnalytics stand-in] Initialize, build " + Build);
		}

		public static void NewDesignEvent(string eventName)
		{
			DesignEvents.Add((eventName, null));
			Debug.Log("[GameAnalytics stand-in] design event " + eventName);
		}

		public static void NewDesignEvent(string eventName, float eventValue)
		{
			DesignEvents.Add((eventName, eventValue));
			Debug.Log("[GameAnalytics stand-in] design event " + eventName + " = " + eventValue);
		}
	}
}
