// Unity engine stand-in: Social; no game-services account is signed in, so no achievements view opens.
namespace UnityEngine
{
	public static class Social
	{
		public static void ShowAchievementsUI() { Debug.Log("Social: no user is signed in; achievements are not shown"); }
	}
}
