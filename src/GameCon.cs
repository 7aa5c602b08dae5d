using UnityEngine;
using System;

namespace TCar
{
	public static class GameCon
	{
		// Logs the name, then runs the subsystem's start. n is the subsystem's depth in the start
		// log: each level indents its line by two spaces (0 = top level).
		public static void
		Start(Action start, string name, int n)
		{
			Debug.Log(new string(' ', n * 2) + "Start " + name);
			start();
		}
	}
}
