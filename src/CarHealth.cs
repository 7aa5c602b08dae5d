using UnityEngine;
using System;

namespace TCar
{
	/// <summary>
	/// Gear and body health, 0..1. Each heart tints toward red as its value falls, and its second
	/// sprite beats while damaged, faster the more damage.
	/// </summary>
	[Serializable]
	public class CarHealth
	{
		public CarHealthPart	gear	= new CarHealthPart();
		public CarHealthPart	body	= new CarHealthPart();

		public void init(CarControl cc, float gear, float body)
		{
			this.gear.value = gear;
			this.body.value = body;
		}

		public void reduceBy(float gear, float body)
		{
			this.gear.value = Mathf.Clamp01(this.gear.value - gear);
			this.body.value = Mathf.Clamp01(this.body.value - body);
		}

		public void updateFrame()
		{
			gear.beat();
			body.beat();
		}
	}

	[Serializable]
	public class CarHealthPart
	{
		public float		value;
		public Color		color1;
		public Color		color2;

		private float		phase;

		public void beat()
		{
			float damage = 1f - value;
			phase += Timing.dtime * (2f + damage * 8f);
			float pulse = (damage > 0f) ? 0.5f + 0.5f * Mathf.Sin(phase) : 0f;
			color1 = Color.Lerp(Color.red, Color.white, value);
			color2 = new Color(1f, 0f, 0f, pulse);
		}
	}
}
