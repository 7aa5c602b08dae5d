/*
 * Taps, drags and key presses at fixed screen points, checked through the log, sprite and renderer
 * flags, panel positions and the dialog book. tap sends a down and an up at one point with no
 * frame between them, so tests that need a frame run one after it.
 */
using UnityEngine;
using Xunit;

namespace TCar.Tests
{
	// The HUD's jobs, at README's screen points: icons, panels, fps, hand tool, dial, goal ring.
	public class HudJobTests
	{
		static void tap(Game g, string device, int x, int y)
		{
			g.exec(device + " down " + x + " " + y, device + " up " + x + " " + y);
		}

		[Fact]
		public void icons_work_by_mouse_and_by_touch()
		{
			Game g = new Game();
			tap(g, "mouse", 1245, 547);		// E
			Assert.Contains("HUD Header: Engine Off", g.log);
			Assert.False(g.my.cc.devs.engine.isOn);
			tap(g, "touch", 1173, 374);		// L
			Assert.Contains("HUD Header: HeadLights Switched On", g.log);
			Assert.True(g.gc.guiCon.sprites.ringL.enabled);
			Assert.DoesNotContain("[error]", g.log);
		}

		[Fact]
		public void top_icon_slides_the_upper_panel_in_and_out()
		{
			Game g = new Game();
			Transform p = g.gc.guiCon.items.bonP.transform;
			Transform bonE = g.gc.guiCon.items.bonE.transform;
			Vector3 e = bonE.localPosition;
			float y0 = p.localPosition.y;
			// The tap at 1245,677 slides the panel down 1.03 units within 60 frames, and a second
			// tap returns it to its start height.
			tap(g, "mouse", 1245, 677);
			g.exec("run 60");
			Assert.Equal(y0 - 1.03f, p.localPosition.y, 2);
			tap(g, "mouse", 1245, 677);
			g.exec("run 60");
			Assert.Equal(y0, p.localPosition.y, 2);
			Assert.Equal(e, bonE.localPosition);		// the controls stay
		}

		[Fact]
		public void fps_counter_shows_the_frames_of_the_last_second()
		{
			Game g = new Game();
			// Relies on the constructor's 45 frames having run, so the counter covers more than a
			// full second.
			Assert.InRange(int.Parse(g.gc.guiCon.frames.frequency.text), 30, 31);
		}

		[Fact]
		public void next_target_key_aims_the_gismos_in_turn()
		{
			Game g = new Game();
			g.exec("press T", "run 1");
			Assert.Contains("HUD Header: Selected Target: Home0", g.log);
			g.exec("press T", "run 1");
			Assert.Contains("HUD Footer1: > Tree 0 <", g.log);
			Assert.Equal("Tree 0", ObjectMaster.getMyAimInfo().label);
			Assert.True(g.gc.guiCon.GetComponent<GuiAiming>().locked);
		}

		[Fact]
		public void hand_dropped_on_a_gismo_aims_and_locks_its_object()
		{
			Game g = new Game();
			GuiIcons icons = g.gc.guiCon.icons;
			// The drag to 150,520 shows the ghost hand in place of the real one. Dropping it at
			// 222,590, on Home0's gismo, swaps them back and locks the aim.
			g.exec("mouse down 42 461", "mouse drag 150 520");
			Assert.True(icons.ghand.sym.enabled);		// the ghost hand follows
			Assert.False(icons.hand.sym.enabled);
			g.exec("mouse drag 222 590", "mouse up 222 590", "run 2");
			Assert.Contains("HUD Header: Selected Target: Home0", g.log);
			Assert.Equal("Home0", ObjectMaster.getMyAimInfo().label);
			Assert.True(g.gc.guiCon.GetComponent<GuiAiming>().locked);
			Assert.True(icons.hand.sym.enabled);
			Assert.False(icons.ghand.sym.enabled);
		}

		[Fact]
		public void dial_dialog_turns_pages_on_taps_and_closes_to_free_the_book()
		{
			Game g = new Game();
			GuiDialogs gd = g.gc.guiDial;
			// The dial opens the book on the own car's page, Mini. Taps at 640,300 turn to the
			// load page, then the cargo page, and the third tap closes the book.
			tap(g, "mouse", 122, 562);
			g.exec("run 1");
			Assert.Equal(BookState.Open, gd.book.state);
			Assert.True(gd.browser.go.activeSelf);
			Assert.Equal("Mini", gd.browser.rows[0].text);
			tap(g, "mouse", 640, 300);
			Assert.StartsWith("Load 0 of 30", gd.browser.rows[0].text);
			tap(g, "mouse", 640, 300);
			Assert.Equal("Cargo: empty", gd.browser.rows[0].text);
			tap(g, "mouse", 640, 300);
			Assert.Equal(BookState.Free, gd.book.state);
			Assert.False(gd.browser.go.activeSelf);
			// Free again, the icons answer.
			tap(g, "mouse", 1245, 547);
			Assert.Contains("HUD Header: Engine Off", g.log);
		}

		[Fact]
		public void goal_ring_shows_while_the_car_is_at_its_aim()
		{
			Game g = new Game();
			// At start the ring shows and the G2 symbol is turned; aiming at Home0 hides the ring
			// and leaves the symbol at identity.
			GuiIcon2 dial = g.gc.guiCon.icons.dial;
			Assert.True(dial.ring1.activeSelf);		// aimed at itself
			Assert.NotEqual(Quaternion.identity, dial.symG2.transform.rotation);
			g.exec("press T", "run 1");		// Home0, far off
			Assert.False(dial.ring1.activeSelf);
			Assert.Equal(Quaternion.identity, dial.symG2.transform.rotation);
		}
	}
}
