using System;
using UnityEngine;

// The start: plays the engine's part for the first scene only. It creates the scene's Startup,
// AwakeDallenex and LoadStartScene objects, steps 3 s of frames and prints what ran.
public static class Program
{
	public static int Main()
	{
		new GameObject("Startup").AddComponent<Startup>();
		new GameObject("AwakeDallenex").AddComponent<AwakeDallenex>();
		new GameObject("LoadStartScene").AddComponent<LoadStartScene>();

		EngineHost.Step(180, 1f / 60f);

		Console.WriteLine("Session: " + SessionHandler.sessionId);
		Console.WriteLine("Online user signed in: " + DallenexAPI.DallenexClientAPI.instance.isLoggedIn);
		Console.WriteLine("Levels asked for: " + string.Join(", ", EngineHost.levels));
		return EngineHost.levels.Contains("StartSceneNew") ? 0 : 1;
	}
}
