namespace TCar
{
	/// <summary>
	/// Records whether lookups found their object: reset, then pass each result through assign.
	/// </summary>
	public static class Logger
	{
		public static bool	ok;			// the last assign found something
		public static int	fails;		// misses since reset

		public static bool failed		// any miss since reset
		{
			get { return fails > 0; }
		}

		public static void reset()
		{
			ok = false;
			fails = 0;
		}

		public static T assign<T>(T found) where T : UnityEngine.Object
		{
			ok = found != null;
			if (!ok)
			{
				fails++;
			}
			return found;
		}
	}
}
