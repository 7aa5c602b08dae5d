using UnityEngine;
using System;

namespace TCar
{
	/// <summary>
	/// A car's devices: lights, motor sound and smoke, engine, brakes and the autodrive switch.
	/// </summary>
	[Serializable]
	public class CarDevices
	{
		public CarDeviceLights	lights	= new CarDeviceLights();
		public CarDeviceEffect	sound	= new CarDeviceEffect();
		public CarDeviceEffect	smoke	= new CarDeviceEffect();
		public CarDeviceEngine	engine	= new CarDeviceEngine();
		public CarDeviceBrakes	brakes	= new CarDeviceBrakes();
		public bool				autoCruise;		// drives along the goal arrow by itself; A toggles it
	}

	[Serializable]
	public class CarDeviceLights
	{
		public bool				headLightOn;
		public Light			headLight;
		public CarDeviceLight[]	headLights	= new CarDeviceLight[0];
		public CarDeviceLight[]	brakeLights	= new CarDeviceLight[0];

		public void reset(GameObject car)
		{
			// the car's one engine light; off at start
			headLight = car.GetComponentInChildren<Light>();
			headLightOn = false;
		}
	}

	/// <summary>
	/// Throttle and turning need the engine on; it starts running so self-driving cars go.
	/// </summary>
	[Serializable]
	public class CarDeviceEngine
	{
		public bool				isOn;
		public float			pedal;

		public void reset()
		{
			isOn = true;
			pedal = 0f;
		}
	}

	[Serializable]
	public class CarDeviceBrakes
	{
		public float			pedal;

		public void reset()
		{
			pedal = 0f;
		}
	}
}
