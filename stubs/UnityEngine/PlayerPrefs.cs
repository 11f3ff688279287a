// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, kept in <persistentDataPath>/PlayerPrefs.json (written at
// each change, so what the game sets survives a restart).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			/// <summary>
			/// Floats are read by HasKey and cleared by DeleteKey, but this stub has no GetFloat or
			/// SetFloat, unlike Unity's PlayerPrefs.
			/// </summary>
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}
		static Store store;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(EngineHost.PersistentDataPath, "PlayerPrefs.json"); } }
		static Store Data
		{
			get
			{
				if (store == null || loadedFrom != FilePath)
				{
					loadedFrom = FilePath;
					store = File.Exists(loadedFrom) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(loadedFrom)) : new Store();
				}
				return store;
			}
		}
		internal static void Reload() { store = null; }

		public static bool HasKey(string key) { return Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { int v; return Data.ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { string v; return Data.strings.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { DeleteKey(key); Data.ints[key] = value; Save(); }
		public static void SetString(string key, string value) { DeleteKey(key); Data.strings[key] = value; Save(); }
		/// <summary>
		/// Private in this stub, while Unity's DeleteKey is public.
		/// </summary>
		static void DeleteKey(string key)
		{
			Data.ints.Remove(key);
			Data.floats.Remove(key);
			Data.strings.Remove(key);
		}
		public static void Save()
		{
			Directory.CreateDirectory(EngineHost.PersistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
		}
	}
}
