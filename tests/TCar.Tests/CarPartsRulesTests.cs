/*
 * These facts check a car's fuel tank, damage and health, and cargo store. The tank facts build a
 * bare car with tankCar, which resets the host, gives the sound control an empty clip table and
 * fixes the frame time, and then call updateFrame by hand. The other facts build a whole Game and
 * advance it with exec("run N") before reading values or the HUD lines in its log.
 */
using UnityEngine;
using Xunit;

namespace TCar.Tests
{
	// A car's parts: fuel tank, health and damage, cargo store.
	public class CarPartsRulesTests
	{
		// A bare car with a tank of 30 at half level, consumption 0.2, and a sound control with
		// blank clips.
		static CarControl tankCar()
		{
			Host.Reset();
			GameObject au = new GameObject("Audio");
			au.AddComponent<AudioSource>();
			SoundControl sound = au.AddComponent<SoundControl>();
			// The array is sized to the count of Sound values with every slot null; these are the
			// blank clips.
			sound.clips = new AudioClip[System.Enum.GetValues(typeof(Sound)).Length];
			sound.start();
			CarControl cc = new GameObject("Car").AddComponent<CarControl>();
			cc.devs.engine.reset();
			// 15 of a capacity of 30 is the level 0.5 that the burn fact starts from, and 0.2 is
			// the consumption.
			cc.tank.init(cc, 15, 30, 0.2f);
			// This is the frame time the expected burn below is figured with.
			Timing.dtime = 1f / 30f;
			return cc;
		}

		[Fact]
		public void tank_burns_by_distance_while_the_engine_runs_and_clamps_at_empty()
		{
			CarControl cc = tankCar();
			// Reverse speed burns fuel too, and the expected drop uses 6, the size of -6.
			cc.motion.fore.speed = -6;
			cc.tank.updateFrame();
			// Worked: 6 × 1/30 s = 0.2 of distance, × 0.2 consumption = 0.04 fuel, / 30 capacity ≈
			// 0.00133 of the level. So 0.5 becomes about 0.49867, checked to 6 decimals.
			Assert.Equal(0.5f - 6f / 30f * 0.2f / 30f, cc.tank.fuel.level, 6);
			cc.devs.engine.isOn = false;
			float level = cc.tank.fuel.level;
			cc.tank.updateFrame();
			Assert.Equal(level, cc.tank.fuel.level);
			cc.devs.engine.isOn = true;
			// 0.0001 is less than one frame's burn of 0.00133, so the level must stop at exactly 0
			// and not go below it.
			cc.tank.fuel.level = 0.0001f;
			cc.tank.updateFrame();
			Assert.Equal(0f, cc.tank.fuel.level);
		}

		[Fact]
		public void tank_fills_while_fill_up_is_set_and_the_needle_is_green_only_while_filling()
		{
			CarControl cc = tankCar();
			// From 0.999, one frame must end at exactly 1, not above it, and clear fillUp, with
			// the needle green for that frame.
			cc.tank.fuel.level = 0.999f;
			cc.tank.fillUp = true;
			cc.tank.updateFrame();
			Assert.Equal(1f, cc.tank.fuel.level);
			Assert.False(cc.tank.fillUp);
			Assert.Equal(Color.green, cc.tank.pump.ncolor);
			// A fill asked for on a tank that is already full leaves the needle white.
			cc.tank.fillUp = true;
			cc.tank.updateFrame();
			Assert.Equal(Color.white, cc.tank.pump.ncolor);
		}

		[Fact]
		public void connected_tank_fills_only_the_taken_car()
		{
			Game g = new Game(20);
			CarControl bus = g.gc.carsCon.cars[1].cc;
			CarControl mini = g.my.cc;
			// With both engines off the 30 frames burn nothing, so only filling moves the levels.
			mini.devs.engine.isOn = false;
			bus.devs.engine.isOn = false;
			float busLevel = bus.tank.fuel.level;
			mini.tank.connected = true;
			bus.tank.connected = true;
			g.exec("run 30");
			// fuelNow is the level times the capacity of 30: 0.7667 × 30 = 23.
			Assert.Equal(20f / 30f + 0.1f, mini.tank.fuel.level, 3);
			Assert.Equal(23f, mini.stats.fuelNow);
			Assert.Equal(busLevel, bus.tank.fuel.level);
		}

		[Fact]
		public void damage_takes_three_times_the_gear_share_from_the_body_and_clamps_at_zero()
		{
			Game g = new Game(20);
			CarControl cc = g.my.cc;
			DamageComponent gear = new DamageComponent(DamageType.Gear) { volume = 10 };
			DamageComponent body = new DamageComponent(DamageType.Body) { volume = 10 };
			cc.applyDamage(gear, body);
			g.exec("run 1");
			// From 100 each, one hit takes 25 from gear and three times that, 75, from body.
			Assert.Equal(75f, cc.stats.healthGear);
			Assert.Equal(25f, cc.stats.healthBody);
			cc.applyDamage(gear, body);
			g.exec("run 1");
			Assert.Equal(50f, cc.stats.healthGear);
			// The second hit takes gear to 50, while body would reach 25 − 75 = −50 and is clamped
			// to 0.
			Assert.Equal(0f, cc.stats.healthBody);
		}

		// Impact size is the change of the velocity direction since the last collision.
		[Fact]
		public void crash_damages_only_the_own_car_and_only_on_a_change_of_direction()
		{
			Game g = new Game(20);
			CarControl mini = g.my.cc, bus = g.gc.carsCon.cars[1].cc;
			Rigidbody rb = mini.gob.GetComponent<Rigidbody>();
			rb.velocity = new Vector3(1, 0, 0);
			mini.gob.transform.position = new Vector3(0, 0, 0);
			g.exec("run 2");
			// An undamaged car's body and gear values sum to 2, as the bus check at the end shows.
			// So hit1 below 2 means the first contact hurt the mini.
			float hit1 = mini.health.body.value + mini.health.gear.value;
			Assert.True(hit1 < 2f);
			// The next two contacts keep the same velocity, which is no change of direction, so
			// the sum must stay exactly hit1.
			mini.gob.transform.position = new Vector3(-10, 0, -20);
			g.exec("run 2");
			mini.gob.transform.position = new Vector3(32, 0, -32);
			g.exec("run 2");
			Assert.Equal(hit1, mini.health.body.value + mini.health.gear.value);
			// Reversing the velocity is a change of direction, so the next contacts must lower the
			// sum.
			rb.velocity = new Vector3(-1, 0, 0);
			mini.gob.transform.position = new Vector3(-10, 0, -20);
			g.exec("run 2");
			mini.gob.transform.position = new Vector3(0, 0, 0);
			g.exec("run 2");
			Assert.True(mini.health.body.value + mini.health.gear.value < hit1);
			// The bus, put where the mini was earlier, stays at 2, because only the own car takes
			// crash damage.
			bus.gob.transform.position = new Vector3(32, 0, -32);
			g.exec("run 2");
			Assert.Equal(2f, bus.health.body.value + bus.health.gear.value);
			Assert.DoesNotContain("[error]", g.log);
		}

		// Mini payload 30: three armours of 8 fit, a fourth does not; gems always count.
		[Fact]
		public void collecting_loads_items_up_to_the_payload_and_always_takes_gems()
		{
			Game g = new Game(20);
			GoodLab lab = GoodMaster.gm.lab;
			StoreControl store = g.my.cc.store;
			// Three armours of 8 make 24, within the payload of 30.
			for (int i = 0; i < 3; i++)
				Assert.True(CarMaster.collectGood(lab.itemArmor));
			g.exec("run 1");
			Assert.Contains("HUD Header: You loaded a Item Armor", g.log);
			// A fourth armour would make 32, over 30, so it is refused and the HUD says so.
			Assert.False(CarMaster.collectGood(lab.itemArmor));
			g.exec("run 1");
			Assert.Contains("HUD Header: Cannot load Item Armor", g.log);
			Assert.True(CarMaster.collectGood(lab.itemScroll));
			Assert.True(CarMaster.collectGood(lab.gemDiamond));
			g.exec("run 1");
			Assert.Contains("HUD Header: You collected a Gem Diamond", g.log);
			// The three armour loads share one entry.
			Assert.Equal(2, store.ibrowse.count);
			// 24.5 is the armours' 3 × 8 = 24 plus 0.5 from what was taken after them.
			Assert.Equal(24.5f, store.totalWeight());
			// A gem loaded straight into the store is refused, though collectGood took one above.
			Assert.False(store.loadGood(lab.gemDiamond));
		}

		[Fact]
		public void unloading_drops_a_unit_and_its_mark_and_removes_empty_entries()
		{
			Game g = new Game(20);
			GoodLab lab = GoodMaster.gm.lab;
			StoreControl store = g.my.cc.store;
			store.loadGood(lab.itemArmor);
			store.loadGood(lab.itemArmor);
			store.loadGood(lab.itemWand);
			// GoldStone was never loaded, so there is nothing to unload.
			Assert.False(store.unloadItem(ItemType.GoldStone));
			// update brings the dumped mark of 5 on the two-armour entry down to 2, the number of
			// units it holds.
			store.items[0].dumped = 5;
			store.update();
			Assert.Equal(2, store.items[0].dumped);
			// The change is reported once and then cleared.
			Assert.True(store.useChange());
			Assert.False(store.useChange());
			// Unloading drops one armour and one mark, from 2 to 1.
			Assert.True(store.unloadItem(ItemType.LightArmour));
			Assert.Equal(1, store.items[0].dumped);
			// The wand's entry becomes empty and is removed, leaving the armour entry alone at
			// index 0.
			Assert.True(store.unloadItem(ItemType.MagicWand));
			Assert.Equal(1, store.ibrowse.count);
			Assert.Equal(ItemType.LightArmour, store.items[0].icon.type);
		}
	}
}
