/*
 * Triggers world features in a built Game with number keys and frames: coins, goods, cargo
 * unloading through the dial, stop lights, decorations, the bus banner, hum and smoke. It then
 * checks HUD lines, the score, the store and which objects and renderers are active.
 */
using UnityEngine;
using Xunit;

namespace TCar.Tests
{
	// The world's jobs: coins, goods and cargo, stop lights, decorations, banners, sound and smoke.
	public class WorldJobTests
	{
		/// <summary>
		/// Counts hits of text, searching from one past the last hit, so overlapping hits would
		/// each count; text that never appears gives 0.
		/// </summary>
		static int count(string log, string text)
		{
			int n = 0;
			for (int i = log.IndexOf(text); i >= 0; i = log.IndexOf(text, i + 1))
				n++;
			return n;
		}

		[Fact]
		public void road_coins_line_the_road_ahead_and_driving_collects_them()
		{
			Game g = new Game();
			// Key 1 lays coins on the road ahead, and 90 frames of UpArrow must collect at least 8
			// of them.
			g.exec("press 1", "key UpArrow 90");
			Assert.True(count(g.log, "HUD Header: Collected") >= 8);
			Assert.True(Scoring.score > 0);
			Assert.DoesNotContain("[error]", g.log);
		}

		[Fact]
		public void car_coins_shower_around_the_standing_car_and_their_points_score()
		{
			Game g = new Game();
			g.exec("press 2", "run 30");
			Assert.Contains("HUD Header: Collected 5 Points !", g.log);
			Assert.True(Scoring.score >= 5);
			Assert.Equal(Scoring.score.ToString(), Scoring.text.text);
		}

		[Fact]
		public void goods_key_spawns_goods_and_the_car_loads_the_items()
		{
			Game g = new Game();
			g.exec("press 3", "run 60");
			Assert.Contains("HUD Header: You loaded a Item Heart", g.log);
			StoreControl store = g.my.cc.store;
			// Both goods from key 3 must end up in the store and in the cargo figure.
			Assert.Equal(2, store.ibrowse.count);
			Assert.Equal(2, g.my.cc.stats.cargoLoaded);
			Assert.True(store.totalWeight() > 0);
		}

		[Fact]
		public void cargo_marked_in_the_own_car_dialog_is_unloaded_as_goods()
		{
			Game g = new Game();
			g.exec("press 3", "run 60");
			StoreControl store = g.my.cc.store;
			ItemType first = store.items[0].icon.type;
			int units = store.items.Length;
			// Dial, two taps to the cargo page, tap the first unit's row, tap beside to close.
			g.exec("mouse down 122 562", "mouse up 122 562", "run 1");
			for (int i = 0; i < 2; i++)
				g.exec("mouse down 640 300", "mouse up 640 300");
			// The row tap at 568,389 marks one unit of the first item for dumping; the tap at
			// 900,100, beside the dialog, closes it.
			g.exec("mouse down 568 389", "mouse up 568 389");
			Assert.Equal(1, store.items[0].dumped);
			g.exec("mouse down 900 100", "mouse up 900 100");
			// The wave drops it within a beat; standing still, the car then loads it again.
			for (int i = 0; i < 30 && store.items.Length == units; i++)
				g.exec("run 1");
			Assert.Equal(units - 1, store.items.Length);
			// The dumped type must show up as an active good in the pool.
			Assert.Contains(GoodMaster.gm.pool.items.used, good => good.item != null && good.item.type == first && good.state == GoodState.Active);
			Assert.DoesNotContain("[warn] Spawner", g.log);
		}

		[Fact]
		public void stop_lights_cycle_green_yellow_red()
		{
			Game g = new Game();
			StopLightControl sl = g.gc.sceneCon.stopLights[0];
			Renderer green = sl.transform.Find("Green").GetComponent<Renderer>();
			Renderer yellow = sl.transform.Find("Yellow").GetComponent<Renderer>();
			Renderer red = sl.transform.Find("Red").GetComponent<Renderer>();
			Assert.True(green.enabled && !yellow.enabled && !red.enabled);
			g.exec("run 150");		// 6 s green
			Assert.True(yellow.enabled && !green.enabled);
			g.exec("run 60");		// 2 s yellow
			Assert.True(red.enabled && !yellow.enabled);
		}

		[Fact]
		public void ground_decorations_appear_on_the_ground_ahead_of_the_camera()
		{
			Game g = new Game();
			int shown = 0;
			// Only active decorations are checked: each must sit within 0.1 of y 0, and at least
			// one must show.
			foreach (GameObject d in g.gc.decoCon.dGobs)
				if (d.activeSelf) {
					shown++;
					Assert.True(Mathf.Abs(d.transform.position.y) < 0.1f);
				}
			Assert.True(shown > 0);
		}

		[Fact]
		public void bus_banner_shows_a_new_advert_every_five_seconds()
		{
			Game g = new Game();
			TextMesh row1 = GameObject.Find("Cars/Bus/Complex/Banner/Row1").GetComponent<TextMesh>();
			// By frame 165 the banner has text. 60 frames on it must be unchanged, and after 90
			// more it must have changed.
			g.exec("run 120");
			string first = row1.text;
			Assert.NotEqual("", first);
			g.exec("run 60");
			Assert.Equal(first, row1.text);
			g.exec("run 90");
			Assert.NotEqual(first, row1.text);
		}

		[Fact]
		public void the_car_near_the_camera_hums_and_smokes_the_far_one_does_not()
		{
			Game g = new Game();
			CarControl bus = g.gc.carsCon.cars[1].cc;
			Assert.True(g.my.cc.mc.engine.playing);
			// The hum fades over 12 beyond 1.
			float d = Vector3.Distance(g.my.cc.gob.transform.position, g.gc.guiCon.mainCamera.transform.position);
			// At a distance of 4 the level is 1 - 3/12 = 0.75.
			Assert.Equal(1f - (d - 1f) / 12f, g.my.cc.devs.sound.level, 2);
			Assert.True(Smokes.smokes[0].activeSelf);
			Assert.False(bus.bc.engine.playing);
			Assert.False(Smokes.smokes[1].activeSelf);
		}
	}
}
