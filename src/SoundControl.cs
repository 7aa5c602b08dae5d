using UnityEngine;
using System;

namespace TCar
{
	/// <summary>
	/// Plays the effects on the AudioSource of its GameObject, one clip per Sound.
	/// </summary>
	public class SoundControl : MonoBehaviour
	{
		AudioSource source;
		AudioClip[] clips;
		
		
		public void
		start()
		{
			source = GetComponent<AudioSource>();
			
			// The clips are blank placeholders named after their Sound: no sound art ships here.
			string[] names = Enum.GetNames(typeof(Sound));
			clips = new AudioClip[names.Length];
			for(int i=0; i<names.Length; i++) {
				clips[i] = AudioClip.Create(names[i], 1, 1, 44100, false);
			}
			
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
