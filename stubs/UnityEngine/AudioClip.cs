// Stand-in for the Unity engine (not rebuilt): AudioClip – a sound (type only).
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}
}
