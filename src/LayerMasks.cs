/*
 * Holds raycast bitmasks built from layer names in init, which must run before any use.
 * anyStructureNotCar equals anyStructure without Car, and anySelectables drops Ground, Street and
 * Toy.
 */
using UnityEngine;


namespace TCar 
{
	public static class LayerMasks
	{
	
	
		public static int onlyGui;
		public static int onlyGismo;
		
		public static int anyStructure;
		public static int anyStructureNotCar;
		public static int anySelectables;
		
		
		
		public static void
		init()
		{		
			onlyGui    			= LayerMask.GetMask("Gui");
			onlyGismo  			= LayerMask.GetMask("Gismo");
			
			anyStructure 		= LayerMask.GetMask("Structure", "Ground", "Street", "Car", "Woods", "Building", "Toy");
			
			anyStructureNotCar 	= LayerMask.GetMask("Structure", "Ground", "Street", "Woods", "Building", "Toy");
			
			anySelectables 		= LayerMask.GetMask("Structure", "Car", "Woods", "Building");


		}
	
	
	}
	
	
}
