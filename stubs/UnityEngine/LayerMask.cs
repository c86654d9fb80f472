// Stand-in for the Unity engine (not rebuilt): LayerMask – layer numbers by name (user layers from 8, in order of first use).
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		static Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 } };

		public static int NameToLayer(string layerName)
		{
			if (!layers.TryGetValue(layerName, out int layer)) {
				layer = layers[layerName] = layers.Count + 7;
			}
			return layer;
		}
	}
}
