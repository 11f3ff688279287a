// Stand-in for the Unity engine (UnityEngine): Resources, reading the project's Resources/ folder (EngineHost.ResourcesPath)
// and the prefabs a host registered (EngineHost.RegisterPrefab).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
	public class Resources
	{
		// loaded assets by path: a second load gives the same object
		internal static readonly Dictionary<string, List<Object>> cache = new Dictionary<string, List<Object>>();
		static readonly string[] textExt = { ".csv", ".json" };
		static readonly string[] imageExt = { ".png" };
		static readonly string[] soundExt = { ".wav" };
		static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true, PropertyNameCaseInsensitive = true,
			Converters = { new JsonStringEnumConverter() }, ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			GameObject prefab;
			if (EngineHost.prefabs.TryGetValue(path, out prefab) && prefab)
			{
				if (type.IsInstanceOfType(prefab)) return prefab;
				if (typeof(Component).IsAssignableFrom(type)) return prefab.GetComponent(type);
			}
			List<Object> loaded;
			if (!cache.TryGetValue(path, out loaded)) cache[path] = loaded = new List<Object>();
			Object found = loaded.Find(o => o && type.IsInstanceOfType(o));
			if (found != null) return found;
			found = LoadFile(path, type);
			if (found != null) { found.name = Path.GetFileName(path); loaded.Add(found); }
			return found;
		}

		static Object LoadFile(string path, Type type)
		{
			string file = Path.Combine(EngineHost.ResourcesPath, path);
			if (typeof(ScriptableObject).IsAssignableFrom(type))
				return File.Exists(file + ".json") ? FromJson(File.ReadAllText(file + ".json"), type) : null;
			bool any = type == typeof(Object);
			if (any || type == typeof(TextAsset))
				foreach (string ext in textExt) if (File.Exists(file + ext)) return new TextAsset(File.ReadAllBytes(file + ext));
			if (any || typeof(Texture).IsAssignableFrom(type) || type == typeof(Sprite))
				foreach (string ext in imageExt)
				{
					if (!File.Exists(file + ext)) continue;
					Texture2D tex = new Texture2D(2, 2);
					tex.LoadImage(File.ReadAllBytes(file + ext));
					tex.name = Path.GetFileName(path);
					return type == typeof(Sprite) ? (Object)Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f)) : tex;
				}
			if (any || type == typeof(AudioClip))
				foreach (string ext in soundExt) if (File.Exists(file + ext)) return Sound(File.ReadAllBytes(file + ext));
			return null;
		}

		// A WAV file gives its length; other sounds last one second.
		static AudioClip Sound(byte[] b)
		{
			bool wav = b.Length >= 44 && b[0] == 'R' && b[1] == 'I' && b[8] == 'W';
			int channels = wav ? Math.Max(1, (int)BitConverter.ToInt16(b, 22)) : 1, rate = wav ? BitConverter.ToInt32(b, 24) : 44100;
			int bytesPer = wav ? Math.Max(1, BitConverter.ToInt16(b, 34) / 8) : 2;
			int samples = wav ? BitConverter.ToInt32(b, 40) / (channels * bytesPer) : rate;
			return AudioClip.Create("", samples, channels, rate, false);
		}

		// The asset's fields (any visibility) from a JSON object, then OnEnable as when Unity loads an asset. A field
		// holding an engine object takes a Resources path.
		internal static ScriptableObject FromJson(string text, Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			using (JsonDocument doc = JsonDocument.Parse(text, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
				foreach (JsonProperty p in doc.RootElement.EnumerateObject())
				{
					FieldInfo f = FindField(type, p.Name);
					if (f == null) { Debug.LogWarning("No field " + p.Name + " in " + type.Name); continue; }
					if (typeof(Object).IsAssignableFrom(f.FieldType))
						f.SetValue(so, p.Value.ValueKind == JsonValueKind.String ? Load(p.Value.GetString(), f.FieldType) : null);
					else f.SetValue(so, p.Value.Deserialize(f.FieldType, json));
				}
			Messages.Send(so, "OnEnable", null);
			return so;
		}
		static FieldInfo FindField(Type type, string name)
		{
			for (Type t = type; t != null && t != typeof(ScriptableObject); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase)) return f;
			return null;
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (List<Object> loaded in cache.Values) loaded.Remove(assetToUnload);
		}
		/// <summary>
		/// Nothing is unloaded here. Unity frees the assets that are no longer referenced.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}
}
