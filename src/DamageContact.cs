using System;
using UnityEngine;

namespace TCar
{
	public class DamageContact
	{
		public DamageType dt;

		public void setType(ContactPoint cp)
		{
			// "Complex" is tested second, so it wins over a wheel collider in the same contact.
			this.dt = DamageType.Unknown;
			string name = cp.thisCollider.name;
			string name2 = cp.otherCollider.name;
			if (name.StartsWith("Wheel") | name2.StartsWith("Wheel"))
			{
				this.dt = DamageType.Gear;
			}
			if (name.Equals("Complex") | name2.Equals("Complex"))
			{
				this.dt = DamageType.Body;
			}
		}
	}
}
