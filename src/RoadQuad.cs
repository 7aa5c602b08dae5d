using UnityEngine;
using System;

namespace TCar
{
	/// <summary>
	/// The road followed now and the roads found ahead on the left, in the middle and on the right.
	/// </summary>
	[Serializable]
	public class RoadQuad
	{
		public GameObject		now;
		public GameObject		left;
		public GameObject		middle;
		public GameObject		right;
	}
}
