using UnityEngine;

namespace TCar
{
	public class SmokesControl : MonoBehaviour
	{
		public CarsControl carsCon;
		
		
		// Runs after carsCon.start, so the cars are loaded. Each car holds its smoke object as the
		// child "Smoke"; it starts hidden.
		public void
		start()
		{
			int count = carsCon.cars.Count;
			Smokes.cars = new CarControl[count];
			Smokes.smokes = new GameObject[count];
			
			for(int i=0; i<count; i++) {
				CarControl cc = carsCon.cars[i].cc;
				Smokes.cars[i] = cc;
				Smokes.smokes[i] = cc.gob.transform.Find("Smoke").gameObject;
				Smokes.smokes[i].SetActive(false);
			}
		}
	}
}
