/*
 * createList clears and refills six fixed adverts, so a repeat call adds no duplicates; getItem
 * moves one shared index round them.
 */
using System;
using System.Collections.Generic;

namespace TCar
{
	/// <summary>
	/// The banner adverts, shared by all cars. getItem steps through them round and round.
	/// </summary>
	[Serializable]
	public class ThreeLiners
	{
		public List<ThreeLiner>	list	= new List<ThreeLiner>();

		private int				index;

		public void createList()
		{
			list.Clear();
			add("FRESH BREAD", "Town Bakery", "Baked every morning");
			add("FUEL UP", "At the gas station", "Open day and night");
			add("TAKE THE BUS", "Every stop in town", "Hop on, hop off");
			add("HOME REPAIRS", "Roofs and walls", "Call the town crew");
			add("BIG SALE", "Hats and helmets", "This week only");
			add("DRIVE SAFELY", "Children on the road", "Mind the school");
		}

		public ThreeLiner getItem(int step)
		{
			// With six adverts, index 4 and step 3 give (4+3) % 6 = 1; an empty list makes the
			// modulo throw.
			index = (index + step) % list.Count;
			return list[index];
		}

		private void add(string row1, string row2, string row3)
		{
			list.Add(new ThreeLiner { row1 = row1, row2 = row2, row3 = row3 });
		}
	}
}
