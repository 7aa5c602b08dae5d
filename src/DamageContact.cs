/*
 * Classifies a contact as Gear when either collider name starts with "Wheel" and as Body when
 * either is named "Complex"; Body wins if both match, and anything else is Unknown.
 */
using System;
using UnityEngine;

namespace TCar
{
	public class DamageContact
	{
		public DamageType dt;

		public void setType(ContactPoint cp)
		{
			this.dt = DamageType.Unknown;
			string thisName = cp.thisCollider.name;
			string otherName = cp.otherCollider.name;
			if (thisName.StartsWith("Wheel") | otherName.StartsWith("Wheel"))
			{
				this.dt = DamageType.Gear;
			}
			if (thisName.Equals("Complex") | otherName.Equals("Complex"))
			{
				this.dt = DamageType.Body;
			}
		}
	}
}
