using UnityEngine;

namespace TCar
{
	/// <summary>
	/// Plays sound effects through SoundControl. With several sounds one is picked at random.
	/// The trailing float spread is the random pitch spread in percent: 5 lets each play vary the
	/// pitch by up to 5 % either way, so repeated sounds do not sound alike.
	/// </summary>
	public static class Sounds
	{
		public static SoundControl con;		// set by SoundControl.start
		
		
		public static void
		play(Sound s)
		{
			play(s, 1f, 1f, 0f);
		}
		
		
		public static void
		play(Sound s, float volume)
		{
			play(s, volume, 1f, 0f);
		}
		
		
		public static void
		play(Sound s, float volume, float pitch, float spread)
		{
			if(GameSetup.Audio.disabled)
				return;
			
			con.play(s, volume, pitch * (1f + Random.Range(-spread, spread) * 0.01f));
		}
		
		
		public static void
		play(Sound a, Sound b, float volume, float spread)
		{
			play(new Sound[] { a, b }, volume, 1f, spread);
		}
		
		
		public static void
		play(Sound a, Sound b, Sound c, Sound d, float volume, float spread)
		{
			play(new Sound[] { a, b, c, d }, volume, 1f, spread);
		}
		
		
		public static void
		play(Sound[] choices, float volume, float pitch, float spread)
		{
			play(choices[Random.Range(0, choices.Length)], volume, pitch, spread);
		}
	}
}
