using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public static class ResourceScriptManager
{
	private static Dictionary<Type, MonoBehaviour> instances = new Dictionary<Type, MonoBehaviour>();

	/// <summary>
	/// The one component of type T: the one already made, else one found in the scene, else a new
	/// one on a GameObject kept across level loads.
	/// </summary>
	public static T GetInstance<T>() where T : MonoBehaviour
	{
		MonoBehaviour instance;
		if (instances.TryGetValue(typeof(T), out instance) && instance != null)
		{
			return (T)instance;
		}

		Object[] found = Object.FindObjectsOfType(typeof(T));
		if (found.Length > 0)
		{
			instance = (T)found[0];
		}
		else
		{
			GameObject go = new GameObject(typeof(T).Name);
			Object.DontDestroyOnLoad(go);
			instance = go.AddComponent<T>();
		}
		instances[typeof(T)] = instance;
		return (T)instance;
	}
}
