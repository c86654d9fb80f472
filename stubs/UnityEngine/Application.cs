// Stand-in for the Unity engine (not rebuilt): Application – levels (built by EngineHost.scenes), URLs, quitting.
using System;

namespace UnityEngine
{
	public static class Application
	{
		public static NetworkReachability internetReachability => EngineHost.reachability;

		// Destroys every object not kept by DontDestroyOnLoad, then loads the level at once.
		public static void LoadLevel(string name)
		{
			EngineHost.levels.Add(name);
			foreach (GameObject go in EngineHost.gameObjects.ToArray()) {
				if (!go.destroyed && go.transform.parentT == null && !go.asset && !go.keep) {
					EngineHost.DestroyNow(go);
				}
			}
			Time.levelStart = Time.now;
			Loaded(name);
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			EngineHost.levels.Add(name);
			AsyncOperation op = new AsyncOperation { level = name, frame = EngineHost.frameCount };
			EngineHost.loading.Add(op);
			return op;
		}

		// The host's scene builder, then OnLevelWasLoaded to every script of an active object.
		internal static void Loaded(string name)
		{
			if (EngineHost.scenes.TryGetValue(name, out Action build)) {
				build();
			}
			int index = EngineHost.levels.IndexOf(name);
			foreach (MonoBehaviour mb in EngineHost.Behaviours()) {
				if (mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy) {
					EngineHost.Call(mb, "OnLevelWasLoaded", index);
				}
			}
		}

		public static void OpenURL(string url)
		{
			EngineHost.Print("OpenURL: " + url);
		}

		public static void Quit()
		{
			EngineHost.Print("Quit");
		}
	}
}
