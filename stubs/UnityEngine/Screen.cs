// Unity engine stand-in: Screen, a fixed 960x640 landscape display.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}
}
