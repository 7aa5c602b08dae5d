/*
 * Serializable holders for per-action input flags; the second also carries a Vector3 beside its
 * flags.
 */
using UnityEngine;
using System;

namespace TCar
{
	#region  ACTION PLACEHOLDERS
	[Serializable]
	public class CarActionItem1
	{
		public bool		down;
		public bool		hold;
		public bool		up;
	}
	[Serializable]
	public class CarActionItem2
	{
		public bool		down;
		public bool		hold;
		public Vector3	spos;
	}
	#endregion
}
