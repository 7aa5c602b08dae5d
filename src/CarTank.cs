using UnityEngine;
using System;

namespace TCar
{
	/// <summary>
	/// The fuel tank: burns fuel while the engine drives the car, fills up while fillUp is set
	/// (the car stands at a gas station), and animates the fuelometer's spout and needle.
	/// </summary>
	[Serializable]
	public class CarTank
	{
		public CarTankFuel	fuel		= new CarTankFuel();
		public CarTankPump	pump		= new CarTankPump();
		public bool			connected;				// standing at a gas station
		public bool			fillUp;					// fill this frame; used up by updateFrame
		public float		consumption;			// fuel per unit driven
		public float		fillRate	= 0.1f;		// share of the tank per second

		private CarControl	cc;
		private bool		filling;

		public void init(CarControl cc, float fuelNow, float capacity, float consumption)
		{
			this.cc = cc;
			this.consumption = consumption;
			fuel.capacity = capacity;
			fuel.level = fuelNow / capacity;
		}

		public void updateFrame()
		{
			float level = fuel.level;

			// burn by the distance driven this frame
			if (cc.devs.engine.isOn)
			{
				level -= Mathf.Abs(cc.motion.fore.speed) * Timing.dtime * consumption / fuel.capacity;
			}
			bool fill = fillUp & level < 1f;
			if (fill)
			{
				level += fillRate * Timing.dtime;
			}
			level = Mathf.Clamp01(level);

			// sounds at the start of filling and when full
			if (fill & !filling)
			{
				Sounds.play(Sound.FuelFillUp10);
			}
			if (filling & !fill & level >= 1f)
			{
				Sounds.play(Sound.FuelFillFull10);
			}
			filling = fill;
			fillUp = false;
			fuel.level = level;

			// spout flows while filling; needle green while filling
			pump.flow = Mathf.MoveTowards(pump.flow, filling ? 1f : 0f, Timing.dtime * 3f);
			pump.gscale = new Vector3(1f, pump.flow, 1f);
			pump.gcolor = new Color(1f, 1f, 1f, pump.flow);
			pump.ncolor = filling ? Color.green : Color.white;
		}
	}

	[Serializable]
	public class CarTankFuel
	{
		public float		capacity;
		public float		level;					// 0..1 of capacity
	}

	[Serializable]
	public class CarTankPump
	{
		public float		flow;					// 0..1, spout length
		public Vector3		gscale;
		public Color		gcolor;
		public Color		ncolor;
	}
}
