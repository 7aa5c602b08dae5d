using UnityEngine;
using System;

namespace TCar
{
	/// <summary>
	/// A pair of lamps (left and right) switched by swapping their material.
	/// </summary>
	[Serializable]
	public class CarDeviceLight
	{
		public Renderer		renderLeft;
		public Renderer		renderRight;
		public Material		materialOn;
		public Material		materialOff;
	}
}
