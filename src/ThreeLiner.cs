using System;

namespace TCar
{
	// Three rows of one banner advert.
	[Serializable]
	public class ThreeLiner
	{
		public string		row1;
		public string		row2;
		public string		row3;
	}
}
