using UnityEngine;

namespace TCar
{
	/// <summary>
	/// Frame clock of the game. dtime and ctime use the engine's unscaled time, so they keep
	/// running while the sim is paused (the pause fade, panel slides and FPS window need them).
	/// </summary>
	public static class Timing
	{
		public static float dtime;		// this frame's seconds
		public static float ctime;		// seconds since init
		
		
		public static void
		init()
		{
			dtime = 0f;
			ctime = 0f;
		}
		
		
		public static void
		updateFrame()
		{
			dtime = Time.unscaledDeltaTime;
			ctime += dtime;
		}
		
		
		// 0 stops the engine's scaled time (pause), 1 runs it normally.
		public static void
		setTimeScale(float scale)
		{
			Time.timeScale = scale;
		}
	}
}
