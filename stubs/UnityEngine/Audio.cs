// Stand-in for the Unity engine: AudioClip and AudioSource as plain data; playing records the clip, nothing sounds. Not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }
		public float length => (float)samples / frequency;

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop;

		// Every clip played here, in order, with its volume
		[NonSerialized] public List<(AudioClip clip, float volume)> played = new List<(AudioClip, float)>();

		float startedAt;
		bool playing;

		// A looping clip plays until stopped, any other for its length in real time
		public bool isPlaying => playing && clip != null && (loop || Time.realtimeSinceStartup - startedAt < clip.length / Math.Abs(pitch));

		public void Play() {
			playing = true;
			startedAt = Time.realtimeSinceStartup;
			played.Add((clip, volume));
		}
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip c, float volumeScale) { played.Add((c, volume * volumeScale)); }
	}
}
