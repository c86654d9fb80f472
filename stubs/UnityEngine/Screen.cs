// Stand-in for the Unity engine (not rebuilt): Screen – its size, set by EngineHost.SetScreen.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; internal set; } = 960;
		public static int height { get; internal set; } = 640;
	}
}
