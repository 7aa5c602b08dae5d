/*
 * Pool of size coins (100 by default), cloned from the lab's coin05 prefab under the "Pool" child
 * and kept in PoolItems free and used lists. Every coin starts inactive and Free. Each frame,
 * updateFrame first updates every used coin and returns those that report Free to the pool. It
 * then calls processActive on one used coin only, advancing a stored cursor so the whole used list
 * is covered over successive frames.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace TCar
{
	[Serializable]	
	public class CoinPool 
	{
		
		public float startCharge;
		public float rangeCharge;
		public float rangeSurvive;
		
		public int freeCoinCount;
		public int usedCoinCount;


		public int size = 100;
		public int cleanCoinIndex = -1;

		public PoolItems<CoinControl> items;

		
		/// <summary>
		/// Set by the constructor, so it refers to the most recently constructed pool.
		/// </summary>
		public static CoinPool cp;
		
		
		
		public
		CoinPool()
		{
			cp = this;	
		}

		
		
		
		public void
		init(GameObject go)
		{
			
			items = new PoolItems<CoinControl>();
			items.init( go.transform.Find("Pool") );
			
			for(int i=0; i<size; i++) {
				items.addOne( createCoin(i, CoinMaster.cm.lab.coin05.gameObject ) );
			}
			
		}

		
		
		
		private CoinControl
		createCoin(int index, GameObject prefab)
		{	
			GameObject coin = (GameObject) GameObject.Instantiate(prefab);			
       		// Names are one-based and three digits wide: index 0 becomes "c001".
       		coin.name = "c" + (index + 1).ToString("000");
			coin.transform.parent = items.transform;
			
			CoinControl ic = coin.GetComponent<CoinControl>();
			ic.init(index);
			ic.go.SetActive(false);
			ic.state = CoinState.Free;
			
			return ic;
		}
		
		
		
		public void
		updateFrame(GameObject source)
		{					
			processCoins();
			cleanupCoins(source);
		}



		void
		processCoins()
		{				
			freeCoinCount = items.free.Count;
			usedCoinCount = items.used.Count;			
			
			for(LinkedListNode<CoinControl> node = items.used.First; node != null; node = node.Next)  {
				
				// A coin that turns Free during its update is released in the same pass.
				node.Value.update(Timing.dtime);
				
				if( node.Value.state == CoinState.Free ) {
					items.freeOne(node.Value);
				}				
				
			}
		}
		
	
		
		void
		cleanupCoins(GameObject source)
		{			
			// Stays -1 on frames with no used coins.
			cleanCoinIndex = -1;
			
			// After the cursor passes the list end it restarts at the head.
			if(items.node == null)
				items.node = items.used.First;
			
			if( items.node != null ) {
				
				cleanCoinIndex = items.node.Value.index;
				
				items.node.Value.processActive( source );
				items.node = items.node.Next;

			}
			
		}
	
	
	}
	
}
