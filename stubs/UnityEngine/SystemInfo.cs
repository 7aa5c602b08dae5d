// Stand-in for the Unity engine: SystemInfo. Not the engine.
namespace UnityEngine
{
	public static class SystemInfo
	{
		// Shader model 3.0
		public static int graphicsShaderLevel => 30;
	}
}
