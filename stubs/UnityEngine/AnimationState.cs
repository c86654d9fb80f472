// Stand-in for the Unity engine (not rebuilt): AnimationState – one named animation of an Animation (state only).
namespace UnityEngine
{
	public class AnimationState
	{
		public string name;
		public float speed = 1f;
		public float time;
		public int layer;
		internal bool playing;
	}
}
