/*
 * Collects the impacts of one collision for a single damage type. clear resets it, addImpact adds
 * the absolute values for each contact, updateVolume averages them into a volume, and playSounds
 * layers more sounds as the contact count grows.
 */
using UnityEngine;

namespace TCar
{
	public class DamageComponent
	{
		public DamageType dt;

		public int count;

		public float value1;

		public float value2;

		public float volume;

		public DamageComponent(DamageType dt)
		{
			this.dt = dt;
		}

		public void clear()
		{
			this.count = 0;
			this.value1 = 0f;
			this.value2 = 0f;
			this.volume = 0f;
		}

		public void addImpact(float v1, float v2)
		{
			this.count++;
			this.value1 += Mathf.Abs(v1);
			this.value2 += Mathf.Abs(v2);
		}

		public void updateVolume()
		{
			if (this.count > 0)
			{
				if (this.dt == DamageType.Gear)
				{
					// Example: two gear impacts of 1.0 and 0.6 give 1.6 * 0.5 / 2 = 0.4. With a
					// count of 0 the volume is left as it was, so clear must come first.
					this.volume = this.value1 * 0.5f / this.count;
				}
				if (this.dt == DamageType.Body)
				{
					this.volume = (this.value1 + this.value2) * 0.5f / this.count;
				}
			}
		}

		public void playSounds()
		{
			// The volume is clamped to 0..1 before it sets the playback levels.
			float level = Mathf.Clamp01(this.volume);
			if (level > 0f)
			{
				if (this.dt == DamageType.Gear)
				{
					if (this.count >= 1)
					{
						Sounds.play(Sound.BfxPunch06, level);
					}
					if (this.count >= 2)
					{
						Sounds.play(Sound.BfxPunch07, level);
					}
				}
				if (this.dt == DamageType.Body)
				{
					if (this.count >= 1)
					{
						Sounds.play(Sound.BfxNoisyCrash04, level * 0.6f);
					}
					if (this.count >= 2)
					{
						Sounds.play(Sound.BfxNoisyCrashDn02, level * 0.8f);
					}
					if (this.count >= 3)
					{
						Sounds.play(Sound.BfxNoisyExp02, level * 1f);
					}
				}
			}
		}
	}
}
