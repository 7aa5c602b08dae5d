// Stand-in for the Unity engine: Screen, its size set by the host. Not the engine.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}
}
