// Stand-in for the Unity engine (not rebuilt): Random – Range over ints (max excluded) and floats (max included); EngineHost.Reset reseeds it, so a host's runs repeat.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random random = new System.Random();

		internal static void Reset()
		{
			random = new System.Random(0);
		}

		public static float Range(float min, float max)
		{
			return min + (float)random.NextDouble() * (max - min);
		}

		public static int Range(int min, int max)
		{
			return min < max ? random.Next(min, max) : min;
		}
	}
}
