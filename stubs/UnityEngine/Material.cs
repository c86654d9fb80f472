// Stand-in for the Unity engine (not rebuilt): Material – keeps its colour.
namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
	}
}
