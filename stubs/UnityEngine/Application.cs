// Stand-in for the Unity engine: Application (platform flags, quit, log event). Not the engine.
namespace UnityEngine
{
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;

		public static bool isEditor => false;
		public static bool isMobilePlatform => false;
		public static bool isWebPlayer => false;

		// Read by the host's loop
		public static bool quitRequested;
		public static void Quit() { quitRequested = true; }

		internal static void RaiseLog(string condition, string stackTrace, LogType type) {
			logMessageReceived?.Invoke(condition, stackTrace, type);
		}
	}
}
