// Unity engine stand-in: UnityEngine.Time, driven by the host's frame loop.
namespace UnityEngine
{
	public static class Time
	{
		internal static float frameLength = 1f / 30f;

		public static float deltaTime { get; internal set; }

		public static float time { get; internal set; }

		public static float timeScale { get; set; } = 1f;

		public static int frameCount { get; internal set; }
	}
}
