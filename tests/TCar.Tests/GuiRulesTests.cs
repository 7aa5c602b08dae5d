using UnityEngine;
using Xunit;

namespace TCar.Tests
{
	// HUD panels, camera views and the hand tool.
	public class GuiRulesTests
	{
		// Inside 5 angles, drones 9; back inside, the last inside angle returns.
		[Fact]
		public void camera_view_wraps_angles_within_its_sphere_and_restores_the_inside_angle()
		{
			CamView v = new CamView(0, 3);
			v.rotate();
			v.rotate();
			Assert.Equal(0, v.index);
			v.rotate();
			v.jump();
			Assert.Equal(11, v.index);
			for (int i = 0; i < 8; i++)
				v.rotate();
			Assert.Equal(10, v.index);
			v.jump();
			Assert.Equal(20, v.index);
			v.jump();
			Assert.Equal(1, v.index);
		}

		// Reversing flips to a rear view; driving on over 0.8 s returns to the chosen view.
		[Fact]
		public void driving_on_after_reversing_restores_the_chosen_view()
		{
			Game g = new Game(20);
			CamWatch w = g.gc.camCon.watch;
			g.exec("key DownArrow 20", "key UpArrow 45");
			Assert.Equal(CamView.ExCenter1, w.view1.index);
		}

		[Fact]
		public void hand_dropped_off_the_gismos_keeps_the_aim_unlocked()
		{
			Game g = new Game(45);
			GuiAiming aim = g.gc.guiCon.GetComponent<GuiAiming>();
			Vector3 ghost = g.gc.guiCon.icons.ghand.go.transform.localPosition;
			int mark = g.mark;
			g.exec("mouse down 42 461", "mouse drag 640 200", "mouse up 640 200", "run 2");
			Assert.False(aim.locked);
			Assert.DoesNotContain("Selected Target", g.since(mark));
			Assert.Equal(ghost, g.gc.guiCon.icons.ghand.go.transform.localPosition);
			Assert.True(g.gc.guiCon.icons.hand.sym.enabled);
		}

		// The hand dropped on the own car's gismo (the Bus, taken) aims it and unlocks, as T does.
		[Fact]
		public void hand_dropped_on_the_own_car_unlocks_the_aim()
		{
			Game g = new Game(20);
			GuiAiming aim = g.gc.guiCon.GetComponent<GuiAiming>();
			g.exec("press N", "press T", "run 2");
			Assert.True(aim.locked);
			g.exec("mouse down 42 461", "mouse drag 395 590", "mouse up 395 590", "run 2");
			Assert.Equal("Bus", ObjectMaster.getMyAimInfo().label);
			Assert.False(aim.locked);
		}
	}
}
