// Stand-in for the Unity engine (UnityEngine): EngineHost, the stand-in's own driver (not Unity's API): it plays the
// engine's frame loop for the host and the tests, and sends the engine's messages by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static string ResourcesPath = DefaultResourcesPath();
		public static string PersistentDataPath = Path.Combine(Path.GetTempPath(), "game-save-" + Environment.ProcessId);
		public static string WwwBase = Environment.GetEnvironmentVariable("GAME_WWW_BASE");
		public static HashSet<string> InstalledApps = new HashSet<string>();
		public static string[] Scenes;            // read from <ResourcesPath>/scenes.txt when left null
		public static Action<int> BuildScene;
		public static event Action<int> LevelRequested;
		public static List<string> Log = new List<string>();
		public static bool EchoLog;
		public static SystemLanguage Language = SystemLanguage.English;   // Application.systemLanguage
		public static bool QuitRequested;                                  // set by Application.Quit

		internal class Invocation { public MonoBehaviour owner; public string method; public double due; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		internal static double time, unscaledTime;
		internal static bool inFrame, endOfFrame;
		internal static int pendingLevel = -1;

		static string DefaultResourcesPath()
		{
			for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
				if (File.Exists(Path.Combine(d.FullName, "Game.csproj"))) return Path.Combine(d.FullName, "Resources");
			return Path.Combine(AppContext.BaseDirectory, "Resources");
		}
		internal static string[] SceneList
		{
			get
			{
				string file = Path.Combine(ResourcesPath, "scenes.txt");
				if (Scenes == null && File.Exists(file))
					Scenes = Array.FindAll(Array.ConvertAll(File.ReadAllLines(file), l => l.Trim()), l => l.Length > 0);
				return Scenes ?? new string[0];
			}
		}

		// A prefab is an asset: in no scene, no messages; Resources.Load(path) returns it. Register it right after
		// `new GameObject(...)`, before adding its components, so that they are not woken.
		public static void RegisterPrefab(string path, GameObject prefab)
		{
			prefab.isAsset = true;
			prefabs[path] = prefab;
		}

		// The Escape (Back) key and others: down during the next frame.
		public static void PressKey(KeyCode key) { keysDown.Add(key); }

		public static void Frames(int count, float deltaTime = 1f / 30f) { for (int i = 0; i < count; i++) Frame(deltaTime); }
		public static void RunSeconds(float seconds, float deltaTime = 1f / 30f)
		{
			double end = unscaledTime + seconds - 1e-6;
			while (unscaledTime < end) Frame(deltaTime);
		}

		public static void Frame(float deltaTime = 1f / 30f)
		{
			inFrame = true;
			endOfFrame = false;
			Time.frameCount++;
			Time.deltaTime = deltaTime * Time.timeScale;
			time += Time.deltaTime;
			unscaledTime += deltaTime;
			try
			{
				// Each frame sends only Start, Update and LateUpdate, plus coroutines, invokes and
				// destroys; Unity's loop also calls FixedUpdate and OnGUI, which are never sent
				// here.
				foreach (Behaviour b in Behaviours())
					if (!b.started && b.isActiveAndEnabled) { b.started = true; Messages.Send(b, "Start", null); }
				foreach (Behaviour b in Behaviours())
					if (b.started && b.isActiveAndEnabled) Messages.Send(b, "Update", null);
				foreach (Coroutine c in coroutines.ToArray()) if (c.Ready(false)) c.Step();
				foreach (Invocation i in invokes.ToArray())
				{
					if (!invokes.Contains(i) || time < i.due - 1e-6) continue;
					invokes.Remove(i);
					if (!i.owner) { invokes.Remove(i); continue; }
					MethodInfo m = Messages.Find(i.owner.GetType(), i.method, false);
					if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
					else Messages.Run(i.owner, m, null);
				}
				foreach (Behaviour b in Behaviours())
					if (b.started && b.isActiveAndEnabled) Messages.Send(b, "LateUpdate", null);
				endOfFrame = true;
				foreach (Coroutine c in coroutines.ToArray()) if (c.Ready(true)) c.Step();
				foreach (KeyValuePair<Object, double> d in destroys.ToArray())
					if (time >= d.Value - 1e-6) { destroys.Remove(d); DestroyNow(d.Key); }
				if (pendingLevel >= 0) LoadPendingLevel();
			}
			finally
			{
				keysDown.Clear();
				inFrame = false;
			}
		}

		static List<Behaviour> Behaviours()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components) if (c is Behaviour) list.Add((Behaviour)c);
			return list;
		}

		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			foreach (GameObject go in prefabs.Values) go.destroyed = true;
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			prefabs.Clear();
			keysDown.Clear();
			Resources.cache.Clear();
			Log.Clear();
			pendingLevel = -1;
			Application.level = 0;
			time = unscaledTime = 0;
			Time.frameCount = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
			AudioListener.volume = 1f;
			QuitRequested = false;
			PlayerPrefs.Reload();
		}

		internal static void RequestLevel(int level)
		{
			pendingLevel = level;
			if (LevelRequested != null) LevelRequested(level);
		}

		static void LoadPendingLevel()
		{
			int level = pendingLevel;
			pendingLevel = -1;
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.isAsset && !go.keepOnLoad) DestroyNow(go);
			Application.level = level;
			if (BuildScene != null) BuildScene(level);
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray()) if (!c.destroyed) Messages.Send(c, "OnLevelWasLoaded", level);
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			destroys.Add(new KeyValuePair<Object, double>(obj, time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject)
			{
				GameObject go = (GameObject)obj;
				List<GameObject> tree = go.Subtree();
				foreach (GameObject g in tree) if (g.activeInHierarchy) Deactivate(g);
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray()) if (c.awoken) Messages.Send(c, "OnDestroy", null);
				go.transform.AttachTo(null);
				foreach (GameObject g in tree)
				{
					g.destroyed = true;
					foreach (Component c in g.components) { c.destroyed = true; Forget(c); }
					objects.Remove(g);
				}
			}
			else if (obj is Transform) Debug.LogError("Destroying the Transform component is not permitted. Destroy the GameObject instead.");
			else if (obj is Component)
			{
				Component c = (Component)obj;
				if (c is Behaviour && ((Behaviour)c).enabledRaw && c.awoken && c.gameObject.activeInHierarchy) Messages.Send(c, "OnDisable", null);
				Forget(c);
				if (c.awoken) Messages.Send(c, "OnDestroy", null);
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		static void Forget(Component c)
		{
			if (!(c is MonoBehaviour)) return;
			((MonoBehaviour)c).StopAllCoroutines();
			invokes.RemoveAll(i => i.owner == c);
		}

		// Runs a change of activation or parent, then sends OnDisable/OnEnable (and a first Awake) to the objects of
		// the subtree whose activeInHierarchy changed.
		internal static void ChangeHierarchy(GameObject root, Action change)
		{
			List<GameObject> tree = root.Subtree();
			bool[] was = tree.ConvertAll(g => g.activeInHierarchy).ToArray();
			change();
			for (int i = 0; i < tree.Count; i++) if (was[i] && !tree[i].activeInHierarchy) Deactivate(tree[i]);
			for (int i = 0; i < tree.Count; i++) if (!was[i] && tree[i].activeInHierarchy) Activate(tree[i]);
		}

		internal static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (!c.destroyed && go.activeInHierarchy) Wake(c);
		}

		// Awake once, then OnEnable when enabled.
		internal static void Wake(Component c)
		{
			if (!c.awoken) { c.awoken = true; Messages.Send(c, "Awake", null); }
			if (c is Behaviour && ((Behaviour)c).enabledRaw && !c.destroyed && c.gameObject.activeInHierarchy) Messages.Send(c, "OnEnable", null);
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is Behaviour && ((Behaviour)c).enabledRaw && c.awoken) Messages.Send(c, "OnDisable", null);
				if (c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines();
			}
		}
	}

	// Engine messages: the most derived method of that name (any visibility, 0 or 1 parameter), once per object.
	internal static class Messages
	{
		static readonly Dictionary<(Type, string, bool), MethodInfo> cache = new Dictionary<(Type, string, bool), MethodInfo>();

		internal static MethodInfo Find(Type type, string name, bool withArg)
		{
			var key = (type, name, withArg);
			MethodInfo found;
			if (cache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int n = m.GetParameters().Length;
					if (m.Name != name || n > 1 || m.IsGenericMethodDefinition) continue;
					if (found == null || n == (withArg ? 1 : 0)) found = m;
				}
			}
			cache[key] = found;
			return found;
		}

		internal static bool Send(object target, string name, object arg)
		{
			MethodInfo m = Find(target.GetType(), name, arg != null);
			if (m == null) return false;
			Run(target, m, arg);
			return true;
		}

		// Calls it; a returned IEnumerator runs as a coroutine of a MonoBehaviour.
		internal static void Run(object target, MethodInfo m, object arg)
		{
			IEnumerator routine = Call(target, m, arg) as IEnumerator;
			if (routine != null && target is MonoBehaviour) ((MonoBehaviour)target).StartCoroutine(routine);
		}

		// Calls it, logging what it throws.
		internal static object Call(object target, MethodInfo m, object arg)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
				args = new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}
	}
}
