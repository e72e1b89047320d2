// Unity engine stand-in: scene lightmap settings as data holders (nothing is lit).
namespace UnityEngine
{
	public class LightmapData
	{
		public Texture2D lightmapFar;
	}

	public enum LightmapsMode
	{
		NonDirectional = 0
	}

	public static class LightmapSettings
	{
		public static LightmapsMode lightmapsMode;
		public static LightmapData[] lightmaps = new LightmapData[0];
	}
}
