// Stand-in for the Unity engine (not rebuilt): the host's handle on it (frames, input, levels, output) and the lifecycle it drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Drives the imitation engine for a host. Step runs whole frames in a fixed order: finished
	/// level loads, Start for newly enabled scripts, Update, due coroutines, LateUpdate, OnGUI,
	/// end-of-frame coroutines, then the frame's deferred destroys. Reset destroys every root
	/// object (with OnDisable and OnDestroy), clears all shared lists, caches and output, and
	/// resets the screen to 960 by 640 and the random seed, so one host run does not leak into the
	/// next. Unlike Unity, which sends OnGUI several times a frame for layout, repaint and input
	/// events, OnGUI runs here once per frame, and no FixedUpdate is ever called.
	/// </summary>
	public static class EngineHost
	{
		public static List<string> levels = new List<string>();
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static NetworkReachability reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static List<string> output = new List<string>();

		internal static List<Object> live = new List<Object>();
		internal static List<GameObject> gameObjects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Object> pendingDestroy = new List<Object>();
		internal static List<AsyncOperation> loading = new List<AsyncOperation>();
		internal static int frameCount, eofTick;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static void Reset()
		{
			foreach (GameObject go in gameObjects.ToArray()) {
				if (!go.destroyed && go.transform.parent == null) {
					DestroyNow(go);
				}
			}
			foreach (Object o in live) {
				o.destroyed = true;
			}
			live.Clear();
			gameObjects.Clear();
			coroutines.Clear();
			pendingDestroy.Clear();
			loading.Clear();
			Resources.cache.Clear();
			levels.Clear();
			output.Clear();
			frameCount = eofTick = 0;
			Time.Reset();
			Input.Reset();
			Random.Reset();
			Chartboost.CBBinding.Reset();
			GUI.click = GUI.nextClick = null;
			SetScreen(960, 640);
			reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}

		public static void Step(int frames, float delta = 1f / 60f)
		{
			for (int f = 0; f < frames; f++) {
				frameCount++;
				Time.Advance(delta);
				Input.BeginFrame();
				GUI.click = GUI.nextClick;
				GUI.nextClick = null;
				foreach (AsyncOperation op in loading.ToArray()) {
					if (op.frame < frameCount) {
						loading.Remove(op);
						Application.Loaded(op.level);
						op.isDone = true;
					}
				}
				List<MonoBehaviour> all = Behaviours();
				foreach (MonoBehaviour mb in all) {
					if (mb.on && !mb.started) {
						mb.started = true;
						if (Call(mb, "Start") is IEnumerator routine) {
							mb.StartCoroutine(routine);
						}
					}
				}
				Each(all, "Update");
				foreach (Coroutine c in coroutines.ToArray()) {
					if (c.Ready()) {
						c.Advance();
					}
				}
				Each(all, "LateUpdate");
				Each(all, "OnGUI");
				eofTick++;
				foreach (Coroutine c in coroutines.ToArray()) {
					if (c.ReadyAtEndOfFrame()) {
						c.Advance();
					}
				}
				coroutines.RemoveAll(c => c.done);
				while (pendingDestroy.Count > 0) {
					Object o = pendingDestroy[0];
					pendingDestroy.RemoveAt(0);
					DestroyNow(o);
				}
				Input.EndFrame();
				GUI.click = null;
			}
		}

		public static void SetPaused(bool paused)
		{
			foreach (MonoBehaviour mb in Behaviours()) {
				if (mb.awoken && mb.gameObject.activeInHierarchy) {
					Call(mb, "OnApplicationPause", paused);
				}
			}
		}

		public static void PointerDown(Vector3 screenPos) { Input.nextPosition = screenPos; Input.nextDown = true; }
		public static void PointerMove(Vector3 screenPos) { Input.nextPosition = screenPos; }
		public static void PointerUp() { Input.nextUp = true; }
		public static void KeyUp(KeyCode key) { Input.nextKeysUp.Add(key); }
		public static void ClickGUI(Vector2 pos) { GUI.nextClick = pos; }

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static void Print(string line)
		{
			Console.WriteLine(line);
			output.Add(line);
		}

		// Every MonoBehaviour of a live GameObject, in creation order.
		internal static List<MonoBehaviour> Behaviours()
		{
			gameObjects.RemoveAll(g => g.destroyed);
			live.RemoveAll(o => o.destroyed);
			return Scripts(gameObjects);
		}

		internal static List<MonoBehaviour> Scripts(List<GameObject> objects)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects) {
				list.AddRange(go.components.FindAll(c => c is MonoBehaviour).ConvertAll(c => (MonoBehaviour)c));
			}
			return list;
		}

		static void Each(List<MonoBehaviour> all, string message)
		{
			foreach (MonoBehaviour mb in all) {
				if (mb.on && mb.started) {
					Call(mb, message);
				}
			}
		}

		// Calls a message method of any access level (the most derived one); an exception is logged, as Unity does.
		internal static object Call(MonoBehaviour mb, string message, params object[] args)
		{
			MethodInfo m = Method(mb.GetType(), message);
			if (m == null) {
				return null;
			}
			try {
				return m.Invoke(mb, Args(m, args));
			} catch (TargetInvocationException e) {
				Print(e.InnerException.ToString());
				return null;
			}
		}

		internal static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) {
				return found;
			}
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					if (m.Name == name) {
						found = m;
						break;
					}
				}
			}
			return methods[(type, name)] = found;
		}

		internal static object[] Args(MethodInfo m, object[] args)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] result = new object[ps.Length];
			for (int i = 0; i < ps.Length && i < args.Length; i++) {
				object v = args[i];
				Type t = ps[i].ParameterType;
				result[i] = v is IConvertible && !t.IsInstanceOfType(v) ? Convert.ChangeType(v, t) : v;
			}
			return result;
		}

		// Brings a behaviour in line with its object: Awake once the object is active, OnEnable/OnDisable on change.
		internal static void Refresh(MonoBehaviour mb)
		{
			if (mb.destroyed) {
				return;
			}
			if (!mb.awoken && mb.gameObject.activeInHierarchy) {
				mb.awoken = true;
				Call(mb, "Awake");
			}
			bool on = mb.awoken && mb.isEnabled && !mb.destroyed && mb.gameObject.activeInHierarchy;
			if (on != mb.on) {
				mb.on = on;
				Call(mb, on ? "OnEnable" : "OnDisable");
			}
		}

		// Runs a change that may (de)activate objects under root, then their OnEnable/OnDisable (and Awake).
		internal static void ChangeActivity(GameObject root, Action change)
		{
			List<GameObject> tree = root.Tree();
			bool[] before = tree.ConvertAll(g => g.activeInHierarchy).ToArray();
			change();
			for (int i = 0; i < tree.Count; i++) {
				if (tree[i].activeInHierarchy == before[i]) {
					continue;
				}
				foreach (MonoBehaviour mb in Scripts(new List<GameObject> { tree[i] })) {
					if (before[i]) {
						StopCoroutines(mb, null);
					}
					Refresh(mb);
				}
			}
		}

		internal static void StopCoroutines(MonoBehaviour mb, string name)
		{
			foreach (Coroutine c in coroutines) {
				if ((object)c.owner == mb && (name == null || c.name == name)) {
					c.done = true;
				}
			}
		}

		// Destroys at once: OnDisable, then OnDestroy, for an object and everything under it.
		internal static void DestroyNow(Object o)
		{
			// A Transform is ignored without a message here, where Unity logs an error and tells
			// the caller to destroy the GameObject instead.
			if (o.destroyed || o is Transform) {
				return;
			}
			GameObject go = o as GameObject;
			List<GameObject> tree = go != null ? go.Tree() : new List<GameObject>();
			List<MonoBehaviour> scripts = go != null ? Scripts(tree) : o is MonoBehaviour mb ? new List<MonoBehaviour> { mb } : new List<MonoBehaviour>();
			foreach (MonoBehaviour s in scripts) {
				if (s.on) {
					s.on = false;
					Call(s, "OnDisable");
				}
			}
			foreach (MonoBehaviour s in scripts) {
				if (s.awoken && !s.destroyed) {
					Call(s, "OnDestroy");
				}
			}
			if (go != null) {
				go.transform.Attach(null);
				tree.ForEach(g => g.components.ForEach(Kill));
				tree.ForEach(Kill);
			} else {
				if (o is Component c) {
					c.gameObject.components.Remove(c);
				}
				Kill(o);
			}
		}

		static void Kill(Object o)
		{
			o.destroyed = true;
			if (o is MonoBehaviour mb) {
				StopCoroutines(mb, null);
			}
		}

		// Live objects of a type, as an array of that type.
		internal static Object[] OfType(Type type, Predicate<Object> keep)
		{
			List<Object> found = live.FindAll(o => !o.destroyed && type.IsInstanceOfType(o) && keep(o));
			Object[] result = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(result);
			return result;
		}
	}
}
