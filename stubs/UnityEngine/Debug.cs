// Stand-in for the Unity engine: Debug (console log) and LogType. Not the engine.
using System;

namespace UnityEngine
{
	public enum LogType { Error = 0, Warning = 2, Log = 3 }

	public static class Debug
	{
		public static void Log(object message) { Write(message, LogType.Log, ""); }
		public static void LogWarning(object message) { Write(message, LogType.Warning, "[warn] "); }
		public static void LogError(object message) { Write(message, LogType.Error, "[error] "); }

		static void Write(object message, LogType type, string prefix) {
			string text = message == null ? "Null" : message.ToString();
			Console.WriteLine(prefix + text);
			Application.RaiseLog(text, Environment.StackTrace, type);
		}
	}
}
