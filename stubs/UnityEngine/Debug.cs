// Unity engine stand-in: UnityEngine.Debug (log lines go to the host's log handler).
using System;

namespace UnityEngine
{
	public enum LogType
	{
		Error = 0,
		Assert = 1,
		Warning = 2,
		Log = 3,
		Exception = 4
	}

	public static class Debug
	{
		public static void Log(object message) { Host.WriteLog(LogType.Log, message); }

		public static void LogWarning(object message) { Host.WriteLog(LogType.Warning, message); }

		public static void LogError(object message) { Host.WriteLog(LogType.Error, message); }

		public static void LogException(Exception exception) { Host.WriteLog(LogType.Exception, exception); }

		// Nothing is drawn here.
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
	}
}
