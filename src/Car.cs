using UnityEngine;

namespace TCar
{
	/// <summary>
	/// One car of the Cars root: its controller and its object info.
	/// </summary>
	public class Car
	{
		public CarControl		cc;
		public ObjectInfo		oi;

		public void assignComponents(GameObject go, int i)
		{
			cc = go.GetComponent<CarControl>();
			oi = go.GetComponent<ObjectInfo>();
			// the info carries the car's list index, which the selector compares
			oi.index = i;
			oi.ocon = cc;

			// the sub type control of the car's type
			if (cc.type == CarType.Mini) { cc.mc = go.GetComponent<MiniControl>(); }
			if (cc.type == CarType.Van) { cc.vc = go.GetComponent<VanControl>(); }
			if (cc.type == CarType.Bus) { cc.bc = go.GetComponent<BusControl>(); }

			// collision damage
			go.GetComponent<DamageControl>().init(this);
		}
	}
}
