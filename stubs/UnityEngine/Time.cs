// Stand-in for the Unity engine: Time, advanced by Host.Step. Not the engine.
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1f;

		// One frame of dt real seconds
		internal static void Advance(float dt) {
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}

		internal static void Reset() {
			deltaTime = unscaledDeltaTime = time = 0;
			timeScale = 1f;
		}
	}
}
