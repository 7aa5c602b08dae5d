using UnityEngine;
using System;

namespace TCar
{
	/// <summary>
	/// An effect that fades with the camera distance (motor sound, smoke). updateSoundSmoke sets
	/// level and isOn each frame.
	/// </summary>
	[Serializable]
	public class CarDeviceEffect
	{
		public Vector2		range;			// fade start, fade length
		public float		level;
		public bool			isOn;

		public void reset(float start, float length)
		{
			// off, so the first update switches it on when in reach
			range = new Vector2(start, length);
			isOn = false;
		}
	}
}
