// Stand-in for the Unity engine (not rebuilt): WrapMode – how an animation repeats.
namespace UnityEngine
{
	public enum WrapMode
	{
		Loop = 2
	}
}
