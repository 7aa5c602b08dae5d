/*
 * MonoBehaviour that publishes itself as the static cm in Awake and initializes lab, pool and
 * router on its own GameObject. Each frame it hands the player car's GameObject to the pool.
 * pool.init reads cm.lab, so Awake must run first.
 */
using UnityEngine;

namespace TCar
{
	public class CoinMaster : MonoBehaviour 
	{
		
		public RoadMapper mapper;
		public RoadRouter router;


		public CoinLab   lab;
		public CoinPool  pool;
		
		
		public Sound[] pings;
		
		
		
		public static CoinMaster cm;
		
		
		
		
		
		void
		Awake()
		{
			cm = this;
		}


		public void
		init()
		{
			lab.init( gameObject );
			pool.init( gameObject );
			router.init( gameObject );
			
			pings = new Sound[] { 
				Sound.CoinPing02, Sound.CoinPing03, Sound.CoinPing06, Sound.CoinPing07
			};

		}
	
	
		public void 
		updateFrame()
		{
			pool.updateFrame( CarMaster.getMyCar().cc.gob );			
		}
	
	}

}
