/*
 * Checks waves of coins and goods and the pools they draw from, each test on a new Game that
 * builds the scene and runs its opening frames. Commands such as "press 1" and "press 2" start
 * waves, then "run" advances frames. The tests then read the static Spawner.sp, CoinMaster.cm and
 * GoodMaster.gm, which are shared, so every test builds its own Game before touching them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace TCar.Tests
{
	// Waves of coins and goods, and the pools they come from.
	public class SpawnerRulesTests
	{
		[Fact]
		public void exhausted_pool_skips_items_but_the_wave_still_runs_its_count()
		{
			Game g = new Game(20);
			// With the free list emptied the wave can pick nothing, yet it must still count to 15,
			// finish Idle and log no error.
			CoinMaster.cm.pool.items.free.Clear();
			g.exec("press 2", "run 45");
			Spawner sp = Spawner.sp;
			Assert.Equal(15, sp.index);
			Assert.Equal(0, sp.remain);
			Assert.Equal(SpawnRun.Idle, sp.run);
			Assert.Empty(CoinMaster.cm.pool.items.used);
			Assert.DoesNotContain("[error]", g.log);
		}

		[Fact]
		public void a_normal_wave_is_replaced_but_an_atomic_one_ignores_new_waves()
		{
			Game g = new Game(20);
			Spawner sp = Spawner.sp;
			GameObject car = g.my.cc.gob;
			g.exec("press 2");
			Assert.Equal(15, sp.total);
			// An Atomic wave of 3 replaces the 15-coin wave, so the press 1 made right after must
			// leave the mode as CarGoods.
			sp.spawnWave(SpawnMode.CarGoods, SpawnTypes.Any, SpawnRun.Atomic, car, 3, 30, 1);
			Assert.Equal(3, sp.total);
			g.exec("press 1");
			Assert.Equal(SpawnMode.CarGoods, sp.mode);
			// Ten frames later the atomic wave is expected to be over, so press 1 now starts a
			// road-coin wave of 25.
			g.exec("run 10", "press 1");
			Assert.Equal(SpawnMode.RoadCoins, sp.mode);
			Assert.Equal(25, sp.total);
		}

		// An armour and a wand marked to unload make a wave of two; the wand taken off meanwhile
		// makes its unload fail, which is warned and counted, and the armour still spawns.
		[Fact]
		public void list_wave_counts_an_item_that_could_not_be_unloaded()
		{
			Game g = new Game(20);
			StoreControl store = g.my.cc.store;
			store.loadGood(GoodMaster.gm.lab.itemArmor);
			store.loadGood(GoodMaster.gm.lab.itemWand);
			// One unit of each marked to dump, then update, queues a two-item list wave on the
			// next frame.
			store.items[0].dumped = 1;
			store.items[1].dumped = 1;
			store.update();
			g.exec("run 1");
			Assert.Equal(new[] { ItemType.LightArmour, ItemType.MagicWand }, Spawner.sp.list.items.ToArray());
			Assert.Equal(SpawnRun.Atomic, Spawner.sp.run);
			// The wand leaves the store before the wave reaches it, so its unload fails: one
			// warning, only the armour used, and index still 2 because the failed item counts.
			Assert.True(CarMaster.unloadItem(ItemType.MagicWand));
			g.exec("run 20");
			Assert.Equal(1, g.log.Split('\n').Count(l => l.Contains("[warn] Spawner.spawnCarGood() An item could not be unloaded!")));
			Assert.Equal(GoodType.ItemArmor, GoodMaster.gm.pool.items.used.Single().type);
			Assert.Equal(SpawnRun.Idle, Spawner.sp.run);
			Assert.Equal(2, Spawner.sp.index);
			Assert.DoesNotContain("[error]", g.log);
		}

		// A unit marked while an unload wave runs is held for the next wave, which unloads it.
		[Fact]
		public void a_dump_during_an_unload_wave_waits_for_the_next_wave()
		{
			Game g = new Game(20);
			StoreControl store = g.my.cc.store;
			for (int i = 0; i < 3; i++)
				store.loadGood(GoodMaster.gm.lab.itemArmor);
			store.items[0].dumped = 2;
			store.update();
			g.exec("run 1");
			Assert.Equal(SpawnRun.Atomic, Spawner.sp.run);
			// The third unit is marked while the Atomic wave for two runs; after 60 frames dumped
			// must be back to 0.
			store.items[0].dumped++;
			store.update();
			g.exec("run 60");
			Assert.Equal(0, store.items[0].dumped);
			Assert.Equal(SpawnRun.Idle, Spawner.sp.run);
		}

		[Fact]
		public void road_coins_stop_where_no_road_lies_ahead()
		{
			Game g = new Game(20);
			// No road lies ahead of this spot, so the road-coin wave ends at once with index 0 and
			// no coin used.
			g.my.cc.gob.transform.position = new Vector3(60, 0, 60);
			g.exec("press 1", "run 10");
			Assert.Equal(0, Spawner.sp.remain);
			Assert.Equal(0, Spawner.sp.index);
			Assert.Empty(CoinMaster.cm.pool.items.used);
		}

		[Fact]
		public void freed_coins_return_to_the_pool_and_cleanup_visits_used_coins_in_turn()
		{
			Game g = new Game(20);
			CoinPool pool = CoinMaster.cm.pool;
			// -1 before any coin is used; later frames step it through the used coins.
			Assert.Equal(-1, pool.cleanCoinIndex);
			g.exec("press 2", "run 30");
			int used = pool.items.used.Count;
			Assert.True(used > 2);
			int[] visited = new int[2];
			for (int i = 0; i < 2; i++) {
				g.exec("run 1");
				visited[i] = pool.cleanCoinIndex;
			}
			Assert.NotEqual(visited[0], visited[1]);
			CoinControl c = pool.items.used.First.Value;
			// Setting the state by hand is enough for the next frame to move the coin from used to
			// free.
			c.state = CoinState.Free;
			g.exec("run 1");
			Assert.Contains(c, pool.items.free);
			Assert.DoesNotContain(c, pool.items.used);
		}

		// A good touching the taken car is offered to the store: refused goods stay in the world,
		// collected ones fade and go back to the pool.
		[Fact]
		public void refused_goods_stay_active_and_collected_ones_return_to_the_pool()
		{
			Game g = new Game(20);
			GoodLab lab = GoodMaster.gm.lab;
			PoolItems<GoodControl> items = GoodMaster.gm.pool.items;
			for (int i = 0; i < 3; i++)
				g.my.cc.store.loadGood(lab.itemArmor);
			// One unit above the car puts each good in contact with it, so the following frames
			// offer it to the store.
			Vector3 top = g.my.cc.gob.transform.position + Vector3.up;
			GoodControl armour = items.pickOne();
			armour.start(lab.itemArmor, top, Vector3.zero);
			g.exec("run 2");
			Assert.Contains("HUD Header: Cannot load Item Armor", g.log);
			Assert.Equal(GoodState.Active, armour.state);
			GoodControl gem = items.pickOne();
			gem.start(lab.gemStar5, top, Vector3.zero);
			g.exec("run 2");
			Assert.Equal(GoodState.Fading, gem.state);
			g.exec("run 50");
			Assert.Equal(GoodState.Free, gem.state);
			Assert.Contains(gem, items.free);
			Assert.Contains(armour, items.used);
		}
	}
}
