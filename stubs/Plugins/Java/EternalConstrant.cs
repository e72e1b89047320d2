// Stands for the Java class com.dorrora.common.EternalConstrant: the build's server, channel and version, reached through AndroidJavaClass.
using System;
using android.app;

namespace com.dorrora.common
{
	public class EternalConstrant
	{
		/// <summary>
		/// The game server comes from the GAME_SERVER environment variable (for example http://127.0.0.1:8090/).
		/// </summary>
		public static string getServer(Activity activity)
		{
			return Environment.GetEnvironmentVariable("GAME_SERVER");
		}

		/// <summary>
		/// The build's pay channel comes from the GAME_CHANNEL environment variable (android, ios or mm);
		/// unset, the answer is null and the game's own default applies.
		/// </summary>
		public static string getChannel(Activity activity)
		{
			return Environment.GetEnvironmentVariable("GAME_CHANNEL");
		}

		/// <summary>
		/// No version is set, so the game's own default applies.
		/// </summary>
		public static string getVersion(Activity activity)
		{
			return null;
		}
	}
}
