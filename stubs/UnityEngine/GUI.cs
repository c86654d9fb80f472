// Stand-in for the Unity engine (not rebuilt): GUI – immediate-mode buttons that answer the host's EngineHost.ClickGUI.
namespace UnityEngine
{
	public static class GUI
	{
		internal static Vector2? click, nextClick;

		public static bool Button(Rect position, string text)
		{
			return click.HasValue && position.Contains(click.Value);
		}
	}
}
