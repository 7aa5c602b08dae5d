using UnityEngine;
using Xunit;

namespace TCar.Tests
{
	// Which car is taken, what it aims at, and the control mode.
	public class CarsRulesTests
	{
		[Fact]
		public void next_car_wraps_round_and_reports_a_change_once()
		{
			Game g = new Game(20);
			CarSelector sel = CarMaster.selector;
			g.exec("press N");
			Assert.Equal("Bus", g.my.oi.label);
			Assert.Contains("HUD Footer2: * City Bus *", g.log);
			Assert.True(g.gc.carsCon.cars[1].cc.taken);
			Assert.False(g.gc.carsCon.cars[0].cc.taken);
			Assert.True(sel.useChange());
			Assert.False(sel.useChange());
			sel.take(2);
			Assert.Equal("Bus", g.my.oi.label);
			Assert.False(sel.useChange());
			g.exec("press N");
			Assert.Equal("Mini", g.my.oi.label);
			Assert.True(g.my.cc.taken);
			Assert.False(g.gc.carsCon.cars[1].cc.taken);
		}

		// Gismos aim at Home0, Tree 0 and the Bus; T locks on each in turn.
		[Fact]
		public void next_target_cycles_the_gismos_and_restarts_for_a_new_car()
		{
			Game g = new Game(20);
			string[] seen = new string[4];
			for (int i = 0; i < 4; i++) {
				g.exec("press T");
				seen[i] = ObjectMaster.getMyAimInfo().label;
			}
			Assert.Equal(new[] { "Home0", "Tree 0", "Bus", "Home0" }, seen);
			Assert.True(g.gc.guiCon.GetComponent<GuiAiming>().locked);
			Assert.Contains("HUD Header: Selected Target: Tree 0", g.log);
			g.my.cc.gismoID = 5;
			g.exec("press T");
			Assert.Equal("Bus", ObjectMaster.getMyAimInfo().label);
			g.exec("press N", "press N", "press T");
			Assert.Equal("Home0", ObjectMaster.getMyAimInfo().label);
		}

		// Mini radius 1.3, tree radius 1: the surface gap decides near (under 2) or far.
		[Fact]
		public void aim_enters_when_near_or_me_and_leaves_when_far()
		{
			Game g = new Game(20);
			CarAim aim = CarMaster.caim;
			ObjectInfo tree = GameObject.Find("Game/Trees/Tree0").GetComponent<ObjectInfo>();
			Vector3 me = g.my.cc.gob.transform.position;
			ObjectMaster.selectAimOi(tree);
			tree.transform.position = me + new Vector3(4.2f, 0, 0);
			aim.init();
			aim.updateStates();
			Assert.Equal(CarAimLoc.isNear, aim.location);
			Assert.True(aim.enters && aim.change && !aim.leaves);
			aim.enters = aim.change = false;
			tree.transform.position = me + new Vector3(4.4f, 0, 0);
			aim.updateStates();
			Assert.Equal(CarAimLoc.isFar, aim.location);
			Assert.True(aim.leaves && aim.change && !aim.enters);
			aim.leaves = aim.change = false;
			aim.updateStates();
			Assert.False(aim.change);
			ObjectMaster.selectAimOi(g.my.oi);
			aim.updateStates();
			Assert.Equal(CarAimLoc.isMe, aim.location);
			Assert.True(aim.enters);
		}

		[Fact]
		public void control_mode_delta_zero_keeps_it()
		{
			Game g = new Game(45);
			int mark = g.mark;
			g.gc.carsCon.setControlMode(0);
			g.exec("run 1");
			Assert.Equal(1, GameSetup.Controls.fingersUsed);
			Assert.DoesNotContain("Selected:", g.since(mark));
		}

		// Slide 2 lets go into nav1, the lower left: a throttle finger drifting off it keeps the speed.
		[Fact]
		public void two_finger_throttle_dragged_off_slide_2_keeps_the_speed()
		{
			Game g = new Game();
			g.exec("press C", "run 30", "touch down 50 115", "run 1", "touch drag 50 180", "run 20", "touch drag 250 180", "run 20");
			Assert.True(g.my.cc.motion.fore.speed > 4);
		}

		// A finger dragged out of the wheel's reach pulls its centre along, to rmax.
		[Fact]
		public void wheel_centre_follows_a_finger_dragged_out_of_reach()
		{
			Game g = new Game();
			SteerWheel w = g.gc.carsCon.steering.wheel;
			g.gc.carsCon.steering.device = SteerDevice.Wheel;
			g.exec("touch down 400 300", "run 15", "touch drag 620 690", "run 2");
			Assert.Equal(SteerHand.Hold, w.state);
			Assert.Equal(w.range + w.range / (w.scale * 0.84f), Vector3.Distance(w.joy.sp0, w.joy.sp1), 2);
		}
	}
}
