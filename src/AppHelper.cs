/*
 * Quits the running application through Unity's Application.Quit.
 */
using UnityEngine;

namespace TCar
{
	public static class AppHelper
	{
		public static void
		Quit()
		{
			// The Unity editor ignores this call.
			Application.Quit();
		}
	}
}
