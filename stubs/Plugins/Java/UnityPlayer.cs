// Stands for the Java classes com.unity3d.player.UnityPlayer (Unity's Android player) and android.app.Activity, reached through AndroidJavaClass.
namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static android.app.Activity currentActivity = new android.app.Activity();
	}
}

namespace android.app
{
	public class Activity
	{
	}
}
