using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh install on a fresh engine: no objects, time 0, an empty save folder, offline,
/// the game's and the stand-ins' static state as at start-up, an unpaid store.
/// </summary>
public abstract class GameTest : IDisposable
{
	public static readonly string Root = FindRoot();
	public static readonly string ServerFolder = Path.Combine(Root, "stubs", "www");
	/// <summary>A server that answers nothing: every request fails at once, as on a phone offline.</summary>
	protected static string NoServer { get { return Path.Combine(EngineHost.PersistentDataPath, "no server"); } }

	protected GameTest()
	{
		EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(EngineHost.PersistentDataPath);
		EngineHost.WwwBase = NoServer;
		EngineHost.InstalledApps.Clear();
		EngineHost.BuildScene = null;
		EngineHost.Language = SystemLanguage.English;
		EngineHost.Reset();
		ResetStatics(typeof(UIManager).Assembly);
		ResetStatics(typeof(IAP).Assembly);
		LoadingViewPrefab();
	}

	public void Dispose()
	{
		EngineHost.Reset();
		try { Directory.Delete(EngineHost.PersistentDataPath, true); } catch (IOException) { }
	}

	/// <summary>The app closed and opened again: the world and the game's static state start afresh, the save
	/// folder and the services' records stay.</summary>
	protected static void Restart()
	{
		EngineHost.Reset();
		ResetStatics(typeof(UIManager).Assembly);
		LoadingViewPrefab();
	}

	/// <summary>The loading overlay prefab the game's Resources hold (UIManager.showLodingView): the engine's part.</summary>
	static void LoadingViewPrefab() { EngineHost.RegisterPrefab("loadingView", new GameObject("loadingView")); }

	/// <summary>The analytics object the scenes look up (kept from scene 0), with both of its services off.</summary>
	protected static void AnalyticsOff()
	{
		GameObject service = new GameObject("service");
		EngineHost.RegisterPrefab("service", service);
		GameObject analytics = new GameObject("AnalyticsManager");
		analytics.SetActive(false);
		AnalyticsManager a = analytics.AddComponent<AnalyticsManager>();
		a.adjustPrefab = a.gameAnalyticsPrefab = service;
		a.activateAdjust = a.activateGA = false;
		analytics.SetActive(true);
	}

	/// <summary>An active object with the given components (Awake and OnEnable run at once).</summary>
	protected static GameObject Make(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	/// <summary>An object under a parent, as a scene nests them.</summary>
	protected static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = Make(name, components);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	/// <summary>Runs the scene's objects until the given seconds of game time have passed.</summary>
	protected static void Run(float seconds) { EngineHost.RunSeconds(seconds); }

	protected static bool Logged(string part) { return EngineHost.Log.Exists(l => l.Contains(part)); }

	// Static fields back to their start-up values, taken once before any test ran. (.NET does not run a type
	// initializer again: TypeInitializer.Invoke is a no-op.) A collection comes back empty and new; a read-only one
	// is emptied in place, since the JIT may have folded its reference into compiled code.
	static readonly Dictionary<FieldInfo, object> startup = Snapshot(typeof(UIManager).Assembly, null, Snapshot(typeof(IAP).Assembly, "UnityEngine", new Dictionary<FieldInfo, object>()));

	static Dictionary<FieldInfo, object> Snapshot(Assembly assembly, string skipNamespace, Dictionary<FieldInfo, object> values)
	{
		foreach (Type t in assembly.GetTypes())
		{
			if (t.ContainsGenericParameters || (skipNamespace != null && t.Namespace != null && t.Namespace.StartsWith(skipNamespace))) continue;
			RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral) values[f] = f.GetValue(null);
		}
		return values;
	}

	static void ResetStatics(Assembly assembly)
	{
		foreach (KeyValuePair<FieldInfo, object> entry in startup)
		{
			FieldInfo f = entry.Key;
			object value = entry.Value;
			if (f.DeclaringType.Assembly != assembly) continue;
			bool collection = value is IEnumerable && !(value is string) && !(value is Array);
			if (collection && !f.IsInitOnly) value = Activator.CreateInstance(value.GetType());
			if (collection) value.GetType().GetMethod("Clear", Type.EmptyTypes).Invoke(f.IsInitOnly ? f.GetValue(null) : value, null);
			else if (value != null && !(value is string) && !value.GetType().IsValueType && !(value is UnityEngine.Object))
				value = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
			if (!f.IsInitOnly) f.SetValue(null, value);
		}
	}

	static string FindRoot()
	{
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "Game.csproj"))) dir = Path.GetDirectoryName(dir);
		return dir;
	}
}
