// Stand-in for the Unity engine (not rebuilt): Texture – an image (type only).
namespace UnityEngine
{
	public class Texture : Object
	{
	}
}
