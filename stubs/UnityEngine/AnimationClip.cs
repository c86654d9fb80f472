// Stand-in for the Unity engine (not rebuilt): AnimationClip – an animation one second long.
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length = 1f;
	}
}
