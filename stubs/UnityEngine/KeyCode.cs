// Stand-in for the Unity engine (not rebuilt): KeyCode – the keys src listens for.
namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27
	}
}
