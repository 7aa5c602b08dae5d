namespace TCar
{
	public enum Platform
	{
		iANDROID
	}
	
	
	/// <summary>
	/// Global settings, filled by GameController before the subsystems start.
	/// </summary>
	public static class GameSetup
	{
		public static class Grafix
		{
			public static int	shaderLevel;
			public static bool	useShadowSprites;
			public static bool	useGroundDecoration;
		}
		
		public static class Controls
		{
			public static bool	touchSupport;
			public static int	fingersUsed;
		}
		
		public static class Audio
		{
			public static bool	disabled;		// mutes Sounds.play
		}
		
		public static class Basics
		{
			public static Platform	platform;
		}
	}
}
