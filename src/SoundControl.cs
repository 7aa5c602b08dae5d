using UnityEngine;

namespace TCar
{
	/// <summary>
	/// Plays the effects on the AudioSource of its GameObject, one clip per Sound.
	/// </summary>
	public class SoundControl : MonoBehaviour
	{
		public AudioClip[] clips;		// one per Sound, in Sound order; the scene fills them
		AudioSource source;
		
		
		public void
		start()
		{
			source = GetComponent<AudioSource>();
			Sounds.con = this;
		}
		
		
		public void
		play(Sound s, float volume, float pitch)
		{
			source.pitch = pitch;
			source.PlayOneShot(clips[(int)s], volume);
		}
	}
}
