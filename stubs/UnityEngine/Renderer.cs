// Stand-in for the Unity engine (not rebuilt): Renderer – keeps whether it draws and its material (made on first use).
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;

		public Material material {
			get { return shared ?? (shared = new Material()); }
			set { shared = value; }
		}
	}
}
