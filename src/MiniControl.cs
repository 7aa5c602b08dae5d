/*
 * Runs the Mini's engine: start gives it the Mini motor sounds, then each update hands it the
 * car's actions.
 */
using UnityEngine;

namespace TCar
{
	// The Mini's own parts.
	public class MiniControl : MonoBehaviour
	{
		public CarEngine		engine	= new CarEngine();

		public void start(CarControl cc)
		{
			engine.init(cc, Sound.MiniMotorStart11, Sound.MiniMotorStop10);
		}

		public void update(CarActions ca)
		{
			engine.update(ca);
		}
	}
}
