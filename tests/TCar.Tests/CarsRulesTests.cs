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
	}
}
