/*
 * Caches the Ground layer index, filled by init.
 */
using UnityEngine;


namespace TCar
{
	public static class LayerVals
	{	
	
	
		public static int isGround;
	
	
		public static void
		init()
		{		
			isGround = LayerMask.NameToLayer("Ground");
		}
	
	}
	
	
}
