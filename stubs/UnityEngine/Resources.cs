// Stand-in for the Unity engine (not rebuilt): Resources – text files shipped in <output>/Resources, else blank prefab placeholders.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		internal static Dictionary<string, Object> cache = new Dictionary<string, Object>();

		// A TextAsset for Resources/<path>.json or .txt; otherwise a blank, inactive placeholder GameObject
		// outside the scene (the same one each time, so the host may give it components and children).
		public static Object Load(string path)
		{
			if (cache.TryGetValue(path, out Object found) && !found.destroyed) {
				return found;
			}
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string name = Path.GetFileName(path);
			Object asset;
			if (File.Exists(file + ".json")) {
				asset = new TextAsset { name = name, text = File.ReadAllText(file + ".json") };
			} else if (File.Exists(file + ".txt")) {
				asset = new TextAsset { name = name, text = File.ReadAllText(file + ".txt") };
			} else {
				asset = new GameObject(name) { asset = true };
			}
			return cache[path] = asset;
		}

		public static void UnloadUnusedAssets()
		{
		}

		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			return EngineHost.OfType(type, o => true);
		}
	}
}
