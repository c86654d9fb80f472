// Stand-in for the Unity engine (not rebuilt): AsyncOperation – an additive level load that completes on a later frame.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal string level;
		internal int frame;

		public bool isDone { get; internal set; }

		public float progress => isDone ? 1f : 0f;
	}
}
