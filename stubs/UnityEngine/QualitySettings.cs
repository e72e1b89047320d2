// Unity engine stand-in: QualitySettings; the level is only kept (nothing is rendered).
namespace UnityEngine
{
	public static class QualitySettings
	{
		static int level;

		public static void SetQualityLevel(int index) { level = index; }
	}
}
