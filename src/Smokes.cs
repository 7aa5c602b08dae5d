using UnityEngine;

namespace TCar
{
	/// <summary>
	/// The cars' exhaust smoke: each car's smoke object shows while its devs.smoke is on
	/// (CarControl.updateSoundSmoke sets that by camera distance).
	/// </summary>
	public static class Smokes
	{
		public static CarControl[]	cars;		// set by SmokesControl.start
		public static GameObject[]	smokes;		// smokes[i] belongs to cars[i]
		
		
		public static void
		updateFrame()
		{
			for(int i=0; i<cars.Length; i++) {
				bool on = cars[i].devs.smoke.isOn;
				if(smokes[i].activeSelf != on)
					smokes[i].SetActive(on);
			}
		}
	}
}
