using UnityEngine;
using Xunit;

namespace TCar.Tests
{
	// Speed rules of a car: damping, acceleration, bumpers, figures for the gui, driving quality.
	public class MotionRulesTests
	{
		static CarMotionAxis axis(float speed, bool agile)
		{
			Timing.dtime = 1f / 60f;
			CarMotionAxis a = new CarMotionAxis();
			a.speed = speed;
			a.limit = new Vector2(-5, 20);
			a.agile = agile;
			return a;
		}

		// limit.y 20, p1 0.25, p2 0.05: agile keeps the speed (then clamped), above 5 decays 2%,
		// between 1 and 5 loses 0.2 toward zero, below 1 stops.
		[Theory]
		[InlineData(30f, true, 20f)]
		[InlineData(10f, false, 9.8f)]
		[InlineData(-3f, false, -2.8f)]
		[InlineData(0.5f, false, 0f)]
		public void damp_decays_subtracts_or_stops_by_speed_band(float speed, bool agile, float after)
		{
			CarMotionAxis a = axis(speed, agile);
			a.damp(1f, 0.25f, 0.02f, 0.05f, 0.01f);
			Assert.Equal(after, a.speed, 3);
		}

		// Same sign: the free share is clamped to 0..0.4; against the direction it is not.
		[Theory]
		[InlineData(5f, 20.2f, 5.3232f)]
		[InlineData(-2f, 20f, -1.12f)]
		[InlineData(25f, 20f, 25f)]
		public void accelerate_pushes_by_the_share_left_to_the_target(float speed, float spmax, float after)
		{
			CarMotionAxis a = axis(speed, false);
			a.accelerate(spmax, 0.04f);
			Assert.Equal(after, a.speed, 3);
			Assert.True(a.agile);
		}

		[Fact]
		public void bumper_contact_cuts_speed_only_toward_the_obstacle()
		{
			CarMotion m = new CarMotion { fore = axis(4f, false), turn = axis(0f, false) };
			CarContacts front = new CarContacts { bumper = new Vector2(1, 0) };
			m.dampFore(front);
			Assert.Equal(3f, m.fore.speed, 3);
			m.fore.speed = -4f;
			m.dampFore(front);
			Assert.Equal(-4f, m.fore.speed, 3);
			m.dampFore(new CarContacts { bumper = new Vector2(0, 1) });
			Assert.Equal(-3f, m.fore.speed, 3);
		}

		[Theory]
		[InlineData("loadNow", 16f)]
		[InlineData("loadMax", 30f)]
		[InlineData("rangeNow", 5f)]
		[InlineData("rangeMax", 10f)]
		[InlineData("healthGear", 87f)]
		[InlineData("healthBody", 13f)]
		[InlineData("loadWeight", 0f)]
		[InlineData("speed", 0f)]
		public void gui_value_is_found_by_prefix_and_suffix(string name, float value)
		{
			Host.Reset();
			StoreControl.init();
			CarControl cc = new GameObject("Car").AddComponent<CarControl>();
			cc.store = cc.gob.AddComponent<StoreControl>();
			cc.store.payload = 30;
			ItemControl armour = new GameObject("Armour").AddComponent<ItemControl>();
			armour.type = ItemType.LightArmour;
			cc.store.items = new StoreItem[] { new StoreItem { icon = armour, count = 2 } };
			cc.tank.fuel.capacity = 50;
			cc.tank.fuel.level = 0.5f;
			cc.stats.fuelConsumption = 5;
			cc.stats.healthGear = 87.4f;
			cc.stats.healthBody = 12.6f;
			Assert.Equal(value, cc.getValue(name));
		}

		// Drift averages 0.02 then avg1: the change in thousandths gives the quality; over 60
		// resets calmSince; rightward drift now above 0.15 is Turning whatever the change.
		[Theory]
		[InlineData(0.04f, 0f, CarDriveQuality.Calm, 3.5f)]
		[InlineData(0.07f, 0f, CarDriveQuality.Curvy, 3.5f)]
		[InlineData(0.09f, 0f, CarDriveQuality.Curvy, 0f)]
		[InlineData(0.2f, 0f, CarDriveQuality.Wildly, 0f)]
		[InlineData(0.04f, 0.2f, CarDriveQuality.Turning, 3.5f)]
		public void drive_quality_follows_the_drift_change(float avg1, float now, CarDriveQuality quality, float calm)
		{
			Timing.ctime = 10f;
			CarGoal goal = new CarGoal();
			goal.drift.avg1 = 0.02f;
			goal.drift.sum = avg1;
			goal.drift.count = 1;
			goal.drift.now = now;
			CarDriving d = new CarDriving { calmSince = 3f, direction = new CarDirection() };
			d.qualify(goal);
			Assert.Equal(quality, d.quality);
			Assert.Equal(calm, d.calmSince);
			Assert.Equal(0f, goal.drift.count);
		}

		[Fact]
		public void throttle_needs_wheels_on_the_ground_but_turning_does_not()
		{
			Game g = new Game(20);
			CarControl cc = g.my.cc;
			cc.gob.transform.position += Vector3.up * 3;
			float yaw = cc.gob.transform.eulerAngles.y;
			g.exec("key UpArrow 10");
			Assert.Equal(0f, cc.motion.fore.speed);
			g.exec("key LeftArrow 10");
			Assert.True(cc.motion.turn.speed < 0);
			Assert.NotEqual(yaw, cc.gob.transform.eulerAngles.y);
			cc.gob.transform.position -= Vector3.up * 3;
			g.exec("key UpArrow 10");
			Assert.True(cc.motion.fore.speed > 0);
		}

		// Backing into Home0: the rear bumper ray looks back and stops the car at the wall.
		[Fact]
		public void rear_bumper_stops_a_reversing_car_at_the_wall()
		{
			Game g = new Game();
			g.exec("key UpArrow 60", "key RightArrow 45", "run 30", "key DownArrow 250");
			Assert.Equal(1f, g.my.cc.contacts.bumper.y);
			Assert.True(g.my.cc.gob.transform.position.z < -2);
		}
	}
}
