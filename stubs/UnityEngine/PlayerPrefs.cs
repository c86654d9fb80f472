// Stand-in for the Unity engine (not rebuilt): PlayerPrefs – ints, floats and strings kept in <GAME_PREFS_DIR>/playerprefs.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Keeps values in a JSON file in the folder named by GAME_PREFS_DIR and reads it again
	/// whenever that variable names another file. Unlike Unity, which writes prefs to disk on Save
	/// or on quit, every Set and DeleteAll writes the file at once.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string loadedFrom;

		// The file of the folder named by GAME_PREFS_DIR (else the program's own), read again when that changes.
		static string Current()
		{
			string dir = Environment.GetEnvironmentVariable("GAME_PREFS_DIR");
			string file = Path.Combine(string.IsNullOrEmpty(dir) ? AppContext.BaseDirectory : dir, "playerprefs.json");
			if (file != loadedFrom) {
				loadedFrom = file;
				values.Clear();
				if (File.Exists(file)) {
					using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file))) {
						foreach (JsonProperty p in doc.RootElement.GetProperty("ints").EnumerateObject()) {
							values[p.Name] = p.Value.GetInt32();
						}
						foreach (JsonProperty p in doc.RootElement.GetProperty("floats").EnumerateObject()) {
							values[p.Name] = p.Value.GetSingle();
						}
						foreach (JsonProperty p in doc.RootElement.GetProperty("strings").EnumerateObject()) {
							values[p.Name] = p.Value.GetString();
						}
					}
				}
			}
			return file;
		}

		static T Get<T>(string key, T defaultValue)
		{
			Current();
			return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
		}

		static void Set(string key, object value)
		{
			Current();
			values[key] = value;
			Save();
		}

		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static bool HasKey(string key)
		{
			Current();
			return values.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			Current();
			values.Clear();
			Save();
		}

		public static void Save()
		{
			string file = Current();
			Dictionary<string, int> ints = new Dictionary<string, int>();
			Dictionary<string, float> floats = new Dictionary<string, float>();
			Dictionary<string, string> strings = new Dictionary<string, string>();
			foreach (KeyValuePair<string, object> kv in values) {
				if (kv.Value is int i) {
					ints[kv.Key] = i;
				} else if (kv.Value is float f) {
					floats[kv.Key] = f;
				} else {
					strings[kv.Key] = (string)kv.Value;
				}
			}
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllText(file, JsonSerializer.Serialize(new { ints, floats, strings }));
		}
	}
}
