/*
 * A serializable record of the followed car: its control, transform, radius and the reverse and
 * forward timers.
 */
using System;
using UnityEngine;

namespace TCar
{
	[Serializable]
	public class CamTarget
	{
		public CarControl cc;

		public Transform transform;

		public float timeFore;

		public float timeBack;

		public float radius;
	}
}
