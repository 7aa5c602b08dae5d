using UnityEngine;
using System;

namespace TCar
{
	/// <summary>
	/// Display figures of a car. The fuel values are set in the inspector and seed the tank;
	/// the dirty flags ask updateStats to refresh a figure while the car is taken.
	/// </summary>
	[Serializable]
	public class CarStats
	{
		public float	fuelNow;
		public float	fuelCapacity;
		public float	fuelConsumption;		// fuel per unit driven
		public float	healthGear;				// whole percent
		public float	healthBody;				// whole percent
		public int		cargoLoaded;			// store entries in use

		[HideInInspector]
		public bool		fuelDirty;
		[HideInInspector]
		public bool		cargoDirty;
		[HideInInspector]
		public bool		healthDirty;

		public void init()
		{
			// every figure is refreshed once the car is taken
			fuelDirty = true;
			cargoDirty = true;
			healthDirty = true;
		}
	}
}
