using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh install on a fresh engine: no objects, time 0, an empty save folder, no server,
/// the game's and the stand-ins' static state as at start-up, an unpaid store.
/// </summary>
public abstract class GameTest : IDisposable
{
	public static readonly string Root = FindRoot();
	public static readonly string ServerFolder = Path.Combine(Root, "stubs", "www");

	protected GameTest()
	{
		EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(EngineHost.PersistentDataPath);
		EngineHost.WwwBase = null;
		EngineHost.InstalledApps.Clear();
		EngineHost.BuildScene = null;
		EngineHost.Language = SystemLanguage.English;
		EngineHost.Reset();
		ResetStatics(typeof(UIManager).Assembly, null);
		ResetStatics(typeof(IAP).Assembly, "UnityEngine");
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
		ResetStatics(typeof(UIManager).Assembly, null);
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

	// Static fields back to their start-up values: cleared, then the type's own initializer run again.
	static void ResetStatics(Assembly assembly, string skipNamespace)
	{
		foreach (Type t in assembly.GetTypes())
		{
			if (t.ContainsGenericParameters || (skipNamespace != null && t.Namespace != null && t.Namespace.StartsWith(skipNamespace))) continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (t.TypeInitializer != null) t.TypeInitializer.Invoke(null, null);
		}
	}

	static string FindRoot()
	{
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "Game.csproj"))) dir = Path.GetDirectoryName(dir);
		return dir;
	}
}
