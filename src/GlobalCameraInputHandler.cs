/*
 * Every live instance joins a static list in Awake and leaves it in OnDestroy, so SetEnabled can
 * switch them all at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class GlobalCameraInputHandler : CameraInputHandler
{
	private static List<GlobalCameraInputHandler> handlers = new List<GlobalCameraInputHandler>();

	public static void SetEnabled(bool enable)
	{
		for (int i = 0; i < handlers.Count; i++)
		{
			handlers[i].enabled = enable;
		}
	}

	void Awake()
	{
		handlers.Add(this);
	}

	void OnDestroy()
	{
		handlers.Remove(this);
	}
}
