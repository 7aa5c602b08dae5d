/*
 * Drives the example scene through held keys, key presses, touches and frame runs, then checks the
 * car's transform, its devices and the HUD lines in the log. Each test builds a fresh Game, which
 * runs its start frames before any input. Commands run in order, so each one sees the state the
 * last one left. Earlier HUD lines stay in the log, so g.mark and g.since cut it down to what one
 * step printed.
 */
using UnityEngine;
using Xunit;

namespace TCar.Tests
{
	// The driving jobs, keys and steering as README lists them.
	public class DrivingJobTests
	{
		/// <summary>
		/// Calls Game.my each time, so after a car switch it gives the newly taken car.
		/// </summary>
		static Transform car(Game g) => g.my.cc.gob.transform;

		/// <summary>
		/// Scans the whole log, so an error printed during the start frames fails the test too.
		/// </summary>
		static void clean(Game g)
		{
			Assert.DoesNotContain("[error]", g.log);
			Assert.DoesNotContain("[exception]", g.log);
		}

		[Fact]
		public void arrows_and_keypad_drive_and_turn_the_car()
		{
			Game g = new Game();
			g.exec("key UpArrow 30");
			Assert.True(car(g).position.x > -8);		// started at x -10, facing east
			float yaw = car(g).eulerAngles.y;
			// The start yaw of 90 keeps a drop of more than 5 clear of the 0/360 wrap, so the left
			// turn shows as a smaller angle.
			g.exec("key Keypad4 10");
			Assert.True(car(g).eulerAngles.y < yaw - 5);
			clean(g);
		}

		[Fact]
		public void engine_key_stops_the_engine_and_its_motor_and_starts_them_again()
		{
			Game g = new Game();
			g.exec("press E");
			Assert.Contains("HUD Header: Engine Off", g.log);
			Assert.False(g.my.cc.mc.engine.playing);
			g.exec("key UpArrow 20");
			Assert.Equal(-10f, car(g).position.x, 2);
			// Only text after this mark counts, so the Engine On check below can't match a line
			// printed earlier.
			int m = g.mark;
			g.exec("press E", "key UpArrow 20");
			Assert.Contains("HUD Header: Engine On", g.since(m));
			Assert.True(g.my.cc.mc.engine.playing);
			Assert.True(car(g).position.x > -10);
		}

		[Fact]
		public void autodrive_key_drives_the_car_along_the_road_until_switched_off()
		{
			Game g = new Game();
			// After A, 60 frames with no key held must carry the car past x -5 while z stays
			// within a unit of the south road at -20.
			g.exec("press A", "run 60");
			Assert.Contains("HUD Header: AutoDrive On", g.log);
			Assert.True(car(g).position.x > -5);
			Assert.InRange(car(g).position.z, -21f, -19f);		// still on the south road
			g.exec("press A");
			Assert.Contains("HUD Header: AutoDrive Off", g.log);
			Assert.False(g.my.cc.devs.autoCruise);
		}

		[Fact]
		public void lights_key_switches_the_head_lights_on_and_off()
		{
			Game g = new Game();
			CarDeviceLight lamp = g.my.cc.devs.lights.headLights[0];
			g.exec("press L", "run 1");
			Assert.Contains("HUD Header: HeadLights Switched On", g.log);
			Assert.True(g.my.cc.devs.lights.headLight.enabled);
			Assert.StartsWith("HeadOn", lamp.renderLeft.material.name);
			g.exec("press L", "run 1");
			Assert.Contains("HUD Header: HeadLights Switched Off", g.log);
			Assert.StartsWith("HeadL", lamp.renderLeft.material.name);
		}

		[Fact]
		public void reversing_lights_the_brake_lamps_and_flips_to_a_rear_view()
		{
			Game g = new Game();
			CarDeviceLight brake = g.my.cc.devs.lights.brakeLights[0];
			Assert.StartsWith("BrakeL", brake.renderLeft.material.name);
			g.exec("key DownArrow 30");
			Assert.True(car(g).position.x < -10.5f);
			Assert.StartsWith("BrakeOn", brake.renderRight.material.name);
			Assert.Contains("HUD Header: View #15  Drone1 > Front", g.log);
		}

		[Fact]
		public void rescue_key_sets_a_tipped_car_back_upright_on_the_ground()
		{
			Game g = new Game();
			car(g).position = new Vector3(-10, 1.05f, -20);
			car(g).rotation = Quaternion.Euler(0, 90, 180);		// on its roof: the cast from above meets the car first
			g.exec("press R");
			// R must drop the car below y 0.05 with its up and forward each within about 8 degrees
			// of world up and east, since a dot of 0.99 is cos 8.1 degrees.
			Assert.True(car(g).position.y < 0.05f, "y " + car(g).position.y);
			Assert.True(Vector3.Dot(car(g).up, Vector3.up) > 0.99f);
			Assert.True(Vector3.Dot(car(g).forward, Vector3.right) > 0.99f);
		}

		[Fact]
		public void next_car_key_takes_the_bus()
		{
			Game g = new Game();
			Car mini = g.my;
			g.exec("press N");
			Assert.Contains("HUD Header: Selected Car: Bus", g.log);
			Assert.Contains("HUD Footer2: * City Bus *", g.log);
			Assert.Equal(CarType.Bus, g.my.cc.type);
			Assert.True(g.my.cc.taken);
			Assert.False(mini.cc.taken);
		}

		[Fact]
		public void control_mode_key_toggles_one_and_two_finger_slides()
		{
			Game g = new Game();
			GameObject slide2 = g.gc.carsCon.steering.slides.ss2.box.go;
			Assert.False(slide2.activeSelf);
			g.exec("press C");
			Assert.Contains("HUD Header: Selected: TWO-finger controls", g.log);
			Assert.True(slide2.activeSelf);
			g.exec("press C");
			Assert.Contains("HUD Header: Selected: ONE-finger controls", g.log);
			Assert.False(slide2.activeSelf);
		}

		[Fact]
		public void view_key_tap_turns_the_view_and_hold_switches_the_sphere()
		{
			Game g = new Game();
			g.exec("press V", "run 5");
			Assert.Contains("HUD Header: View #11  Drone1 > Rear", g.log);
			int mark = g.mark;
			g.exec("key V 20", "run 5");
			Assert.Contains("HUD Header: View #21  Drone2 > Rear", g.since(mark));
			Assert.DoesNotContain("View #22", g.since(mark));		// a hold jumps once
			// The second hold leaves the drone sphere, and three taps then turn to view 3, whose
			// camera must face the car's left, -right, within about 8 degrees.
			g.exec("key V 20", "run 5", "press V", "run 3", "press V", "run 3", "press V", "run 3");
			Assert.Contains("View #3  Driver > Left", g.log);
			Assert.True(Vector3.Dot(g.gc.guiCon.mainCamera.transform.forward, -car(g).right) > 0.99f);
		}

		[Fact]
		public void pause_key_freezes_the_car_and_resumes_it()
		{
			Game g = new Game();
			g.exec("press P", "key UpArrow 20");
			Assert.Contains("HUD Header: Sim Paused ::", g.log);
			Assert.Equal(SimState.isPaused, Sim.state);
			Assert.Equal(-10f, car(g).position.x, 2);
			int m = g.mark;
			// Start already logged Sim Running, so the mark keeps that check to what the second P
			// printed.
			g.exec("press P", "key UpArrow 20");
			Assert.Contains("HUD Header: Sim Running >>", g.since(m));
			Assert.True(car(g).position.x > -10);
			clean(g);
		}

		[Fact]
		public void escape_quits_the_game()
		{
			Game g = new Game();
			// Game.exec ANDs the result of each command, so false here comes from the Escape
			// command itself.
			Assert.False(g.exec("press Escape"));
			Assert.True(Application.quitRequested);
		}

		[Fact]
		public void driving_into_a_house_damages_the_car()
		{
			Game g = new Game();
			// Turn toward Home0 at the origin, then drive into it.
			g.exec("key UpArrow 20", "key LeftArrow 38", "key UpArrow 110");
			Assert.True(g.my.cc.stats.healthBody < 100);
			Assert.True(g.my.cc.health.body.value < 1);
			Assert.True(car(g).position.z < -2);		// stopped at the wall
			clean(g);
		}

		[Fact]
		public void driving_burns_fuel_and_the_gas_station_fills_it_up()
		{
			Game g = new Game();
			CarControl cc = g.my.cc;
			float full = cc.tank.fuel.level;
			g.exec("press A");
			// Runs single frames, at most 400, and stops on the frame the tank connects to the
			// pump.
			for (int i = 0; i < 400 && !cc.tank.connected; i++)
				g.exec("run 1");
			Assert.True(cc.tank.connected);
			float there = cc.tank.fuel.level;
			Assert.True(there < full);
			g.exec("run 5");
			Assert.True(cc.tank.fuel.level > there);
			Assert.True(cc.tank.pump.flow > 0);
			// fuelNow is the level times 30, rounded to two places: a level of 0.5 gives
			// round(1500) / 100 = 15.
			Assert.Equal(Mathf.Round(cc.tank.fuel.level * 3000) / 100, cc.stats.fuelNow, 2);
		}

		[Fact]
		public void bus_trip_with_doors_boards_the_waiting_guy_and_scores()
		{
			// README's recipe: take the bus, stop at the north stop, open the doors.
			Game g = new Game(20);
			// Starts after only 20 frames; N takes the bus, A drives it for 60 frames, D opens the
			// doors and 150 frames let the guy board for 5 points.
			g.exec("press N", "press A", "run 60", "press D", "run 150");
			Assert.Contains("HUD Header: Bus Doors Open", g.log);
			Assert.Equal(5, Scoring.score);
			Assert.Equal("5", Scoring.text.text);
			clean(g);
			// A new trip searches 3 s from its start, however old the guy's timer.
			GuyControl guy = g.gc.crowdCon.guys[1];
			guy.startStory(GuyStory.BusTrip);
			g.exec("run 2");
			Assert.Equal(GuyPhase.FindBusStop, guy.phase);
		}

		[Fact]
		public void one_finger_slide_speeds_and_turns_the_car()
		{
			Game g = new Game();
			// Down on slide 1, hold a frame (it centres there), drag up and right.
			g.exec("touch down 1029 115", "run 1", "touch drag 1060 160", "run 30", "touch up 1060 160", "run 1");
			// The drag of 45 up and 31 right must move the car past x -9 and turn it above yaw
			// 100.
			Assert.True(car(g).position.x > -9);
			Assert.True(car(g).eulerAngles.y > 100);		// from 90, to the right
			clean(g);
		}

		[Fact]
		public void steering_wheel_appears_on_a_held_finger_and_turns_the_car()
		{
			Game g = new Game();
			g.gc.carsCon.steering.device = SteerDevice.Wheel;
			g.exec("touch down 400 300", "run 15", "touch drag 450 250", "run 20");
			// After a 15-frame hold, a drag 50 right and 50 down must keep the wheel held and
			// place its second joystick part off the origin. It must also turn the car below yaw
			// 85 while the car moves past x -9.5.
			Assert.Equal(SteerHand.Hold, g.gc.carsCon.steering.wheel.state);
			Assert.NotEqual(Vector3.zero, g.gc.carsCon.steering.wheel.joy.go2.transform.position);
			Assert.True(car(g).eulerAngles.y < 85);
			Assert.True(car(g).position.x > -9.5f);
			clean(g);
		}
	}
}
