using UnityEngine;

namespace TCar
{
	// The Van's own parts; it shares the small motor sounds.
	public class VanControl : MonoBehaviour
	{
		public CarEngine		engine	= new CarEngine();

		public void start(CarControl cc)
		{
			engine.init(cc, Sound.MiniMotorStart12, Sound.MiniMotorStop10);
		}

		public void update(CarActions ca)
		{
			engine.update(ca);
		}
	}
}
