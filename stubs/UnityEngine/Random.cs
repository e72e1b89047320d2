// Unity engine stand-in: Random, the engine's shared random number source.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random source = new System.Random();

		// Seeded anew only by Host.Reset (the tests), so a test plays the same way every run; the player keeps one unseeded source.
		internal static void Seed(int seed)
		{
			source = new System.Random(seed);
		}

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
