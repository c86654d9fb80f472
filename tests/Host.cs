using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The engine's part in the tests: a fresh engine and PlayerPrefs folder for each test, scene objects
// made as a scene would hold them (blank placeholders for what the scene wires), touches handed to
// buttons, and frames stepped.
public abstract class HostTest : IDisposable
{
	protected HostTest()
	{
		Environment.SetEnvironmentVariable("GAME_PREFS_DIR", Directory.CreateTempSubdirectory("prefs").FullName);
		Environment.SetEnvironmentVariable("GAME_SERVER", null);
		EngineHost.Reset();
		EngineHost.scenes.Clear();
		WindowManager.defaultManager = null;
		GameSettings.Init();
	}

	public virtual void Dispose()
	{
		EngineHost.Reset();
		EngineHost.scenes.Clear();
	}

	// A scene object: made inactive, T added, its unwired engine references filled with blank
	// placeholders, setup run, then woken (Awake, OnEnable) as a loaded scene wakes it.
	public static T Make<T>(Action<T> setup = null) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		T c = go.AddComponent<T>();
		Wire(c);
		if (setup != null) {
			setup(c);
		}
		go.SetActive(true);
		return c;
	}

	// Fills each null public field holding an engine object (GameObject, Transform, engine, tk2d or
	// InputElement components) with a blank child object named after the field. Fields of the
	// game's own components are left for the test to wire.
	public static void Wire(Component c)
	{
		MethodInfo add = typeof(GameObject).GetMethod("AddComponent");
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			Type t = f.FieldType;
			bool engine = t.Namespace == "UnityEngine" || t.Name.StartsWith("tk2d") || t == typeof(InputElement);
			if (!engine || !typeof(UnityEngine.Object).IsAssignableFrom(t) || f.GetValue(c) as UnityEngine.Object != null) {
				continue;
			}
			GameObject placeholder = new GameObject(f.Name);
			placeholder.transform.parent = c.transform;
			if (t == typeof(GameObject)) {
				f.SetValue(c, placeholder);
			} else if (t == typeof(Transform)) {
				f.SetValue(c, placeholder.transform);
			} else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract) {
				f.SetValue(c, add.MakeGenericMethod(t).Invoke(placeholder, null));
			}
		}
	}

	public static void Tap(InputElement button)
	{
		button.Touch(InputElement.InputAction.DOWN, Vector3.zero);
		button.Touch(InputElement.InputAction.UP, Vector3.zero);
	}

	public static void Seconds(float seconds)
	{
		EngineHost.Step(Mathf.RoundToInt(seconds * 60f));
	}

	// What the stand-ins printed, for asserting on.
	public static bool Printed(string text)
	{
		return EngineHost.output.Exists(line => line.Contains(text));
	}
}
