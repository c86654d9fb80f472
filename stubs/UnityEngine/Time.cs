// Stand-in for the Unity engine (not rebuilt): Time – game time advanced by EngineHost.Step.
namespace UnityEngine
{
	public static class Time
	{
		internal static double now, levelStart;
		static float delta;

		public static float time => (float)now;
		public static float deltaTime => delta;
		public static float timeSinceLevelLoad => (float)(now - levelStart);

		public static float timeScale { get; set; } = 1f;

		internal static void Advance(float seconds)
		{
			delta = seconds * timeScale;
			now += delta;
		}

		internal static void Reset()
		{
			now = levelStart = 0;
			delta = 0f;
			timeScale = 1f;
		}
	}
}
