// Stand-in for the Unity engine (not rebuilt): TextAsset – a text file loaded by Resources.Load.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text;
	}
}
