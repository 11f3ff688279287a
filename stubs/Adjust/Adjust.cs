// Stand-in for the Adjust SDK (com.adjust.sdk): sends nothing; keeps the started config and the tracked event tokens,
// and logs them.
using System.Collections.Generic;
using UnityEngine;

namespace com.adjust.sdk
{
	public enum AdjustLogLevel
	{
		Debug,
		Error
	}

	public enum AdjustEnvironment
	{
		Sandbox,
		Production
	}

	public class AdjustConfig
	{
		public string appToken;
		public AdjustEnvironment environment;

		public AdjustConfig(string appToken, AdjustEnvironment environment)
		{
			this.appToken = appToken;
			this.environment = environment;
		}

		/// <summary>
		/// Empty in this stub, as is setEventBufferingEnabled below; the Adjust SDK sets its own
		/// logging level with it and turns event buffering on or off.
		/// </summary>
		public void setLogLevel(AdjustLogLevel logLevel)
		{
		}

		public void setEventBufferingEnabled(bool eventBufferingEnabled)
		{
		}
	}

	public class AdjustEvent
	{
		public string eventToken;

		public AdjustEvent(string eventToken)
		{
			this.eventToken = eventToken;
		}
	}

	public class Adjust : MonoBehaviour
	{
		public string appToken;
		public AdjustEnvironment environment;
		public AdjustLogLevel logLevel;

		public static AdjustConfig StartedConfig;
		public static readonly List<string> TrackedEvents = new List<string>();

		public static void start(AdjustConfig adjustConfig)
		{
			StartedConfig = adjustConfig;
			UnityEngine.Debug.Log("[Adjust stand-in] start " + adjustConfig.appToken + " " + adjustConfig.environment);
		}

		public static void trackEvent(AdjustEvent adjustEvent)
		{
			TrackedEvents.Add(adjustEvent.eventToken);
			UnityEngine.Debug.Log("[Adjust stand-in] trackEvent " + adjustEvent.eventToken);
		}
	}
}
