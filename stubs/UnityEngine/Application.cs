// Unity engine stand-in: UnityEngine.Application (data folders from the host, level loading, quitting).
namespace UnityEngine
{
	public static class Application
	{
		public static string persistentDataPath { get; internal set; } = "";

		public static string streamingAssetsPath { get; internal set; } = "";

		public static string loadedLevelName { get; internal set; } = "";

		public static bool isEditor { get { return false; } }

		public static bool isPlaying { get { return true; } }


		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

		public static int targetFrameRate { get; set; } = 30;

		// The scene is swapped at the end of the frame.
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }

		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Host.QuitRequested = true;
			Engine.SendToAll("OnApplicationQuit", null);
		}
	}
}
