// Stand-in for the Unity engine: AudioClip and AudioSource as plain data; playing records the clip, nothing sounds. Not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name };
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop;

		// Every clip played here, in order, with its volume
		[NonSerialized] public List<(AudioClip clip, float volume)> played = new List<(AudioClip, float)>();

		public void Play() { played.Add((clip, volume)); }
		public void Stop() { }
		public void PlayOneShot(AudioClip c, float volumeScale) { played.Add((c, volume * volumeScale)); }
	}
}
