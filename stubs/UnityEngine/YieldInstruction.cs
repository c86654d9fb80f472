// Stand-in for the Unity engine (not rebuilt): YieldInstruction – base of what a coroutine may wait for.
namespace UnityEngine
{
	public class YieldInstruction
	{
	}
}
