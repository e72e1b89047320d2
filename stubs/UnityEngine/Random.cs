// Unity engine stand-in: Random, the engine's shared random number source.
namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random source = new System.Random();

		// The maximum is exclusive for ints (a range of one value gives min).
		public static int Range(int min, int max)
		{
			return max > min ? source.Next(min, max) : min;
		}

		// Both ends are inclusive for floats.
		public static float Range(float min, float max)
		{
			return min + (float)source.NextDouble() * (max - min);
		}
	}
}
