using UnityEngine;
using System;

namespace TCar
{
	public static class GameCon
	{
		// Logs the name, then runs the subsystem's start. depth is the subsystem's level in the start
		// log: each level indents its line by two spaces (0 = top level).
		public static void
		Start(Action start, string name, int depth)
		{
			Debug.Log(new string(' ', depth * 2) + "Start " + name);
			start();
		}
	}
}
