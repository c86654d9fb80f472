// Stand-in for the Unity engine (not rebuilt): Debug – log lines, printed through EngineHost.Print.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { EngineHost.Print(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Log(message); }
		public static void LogError(object message) { Log(message); }
	}
}
