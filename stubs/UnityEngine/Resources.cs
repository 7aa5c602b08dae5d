// Stand-in for the Unity engine: Resources.Load gives a blank placeholder texture of the asked name; no asset files ship here. Not the engine.
namespace UnityEngine
{
	public static class Resources
	{
		// Textures are all the game loads
		public static T Load<T>(string path) where T : Object => new Texture2D(4, 4) { name = path } as T;
	}
}
