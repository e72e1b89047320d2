// Unity engine stand-in: the host's side of the engine (stand-in only, no Unity API): data folders, scenes, frames, going to the background and back, log output.
//   Host.SetDataFolders(persistentDataPath, streamingAssetsPath);   // before the first scene
//   Host.LoadScene("LoadingScene");   // Views/LoadingScene.json under ContentFolder, at once
//   Host.Step();                      // one frame: 1/30 s of game time times Time.timeScale
//   Host.Run(2f);                     // frames for 2 s at 30 frames a second
//   Host.Background(); Host.Foreground();   // the app goes to the background and comes back
// ContentFolder holds Resources/ and Views/ (the build output by default). A frame waits up to 10 s of real
// time for a WWW that a coroutine yields, so game time does not run ahead of a download.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Host
	{
		public static string ContentFolder { get; set; } = AppContext.BaseDirectory;

		// Where Debug lines go; by default standard output ("Error: ...", "Warning: ..." for those kinds).
		public static Action<LogType, string> LogHandler { get; set; } = (type, text) =>
			Console.WriteLine(type == LogType.Log ? text : type + ": " + text);

		// Set by Application.Quit.
		public static bool QuitRequested { get; internal set; }

		public static void SetDataFolders(string persistentDataPath, string streamingAssetsPath)
		{
			Directory.CreateDirectory(persistentDataPath);
			Application.persistentDataPath = Path.GetFullPath(persistentDataPath);
			Application.streamingAssetsPath = Path.GetFullPath(streamingAssetsPath);
		}

		// Swaps the scene now, as Application.LoadLevel does at the end of a frame.
		public static void LoadScene(string name)
		{
			Engine.pendingLevel = name;
			Engine.LoadLevel();
		}

		public static void Step() { Engine.Step(); }

		// The app goes to the background: OnApplicationFocus(false), then OnApplicationPause(true).
		public static void Background()
		{
			Engine.SendToAll("OnApplicationFocus", false);
			Engine.SendToAll("OnApplicationPause", true);
		}

		// The app comes back: OnApplicationPause(false), then OnApplicationFocus(true).
		public static void Foreground()
		{
			Engine.SendToAll("OnApplicationPause", false);
			Engine.SendToAll("OnApplicationFocus", true);
		}

		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / Time.frameLength));
			for (int i = 0; i < frames; i++)
				Engine.Step();
		}

		// Destroys every object (DontDestroyOnLoad ones too), sets time back to zero and reseeds Random.
		public static void Reset()
		{
			Engine.Reset();
			Random.Seed(1);
			QuitRequested = false;
		}

		internal static void WriteLog(LogType type, object message)
		{
			LogHandler?.Invoke(type, message == null ? "Null" : message.ToString());
		}
	}
}
