/*
 * Checks shared services: the clock under pause, timed HUD lines, the string pool's used and free
 * lists, and the logger's miss count. The pool and logger tests need no Game.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace TCar.Tests
{
	// Shared services: the sim state, HUD messages, timing, pools, the logger.
	public class ServicesRulesTests
	{
		[Fact]
		public void pause_keeps_the_clock_running()
		{
			Game g = new Game(20);
			g.exec("press P");
			float t = Timing.ctime;
			g.exec("run 20");
			// 20 paused frames must still add more than 0.6 s to ctime.
			Assert.True(Timing.ctime > t + 0.6f);
		}

		[Fact]
		public void hud_text_clears_after_its_seconds_and_negative_time_keeps_it()
		{
			Game g = new Game(20);
			GuiMessager.setText(GTextArea.Header, 0.1f, "brief");
			GuiMessager.setText(GTextArea.Footer2, -1f, "kept");
			g.exec("run 2");
			Assert.Equal("brief", GuiMessager.lines[0].text.text);
			g.exec("run 2");
			// Header is lines[0]; 0.1 s outlasts 2 frames but not 4.
			Assert.Equal("", GuiMessager.lines[0].text.text);
			g.exec("run 60");
			Assert.Equal("kept", GuiMessager.lines[3].text.text);
			Assert.Contains("HUD Header: brief", g.log);
		}

		[Fact]
		public void pool_gives_null_when_empty_and_freeing_moves_the_cursor_on()
		{
			PoolItems<string> pool = new PoolItems<string>();
			pool.addOne("a");
			pool.addOne("b");
			Assert.Equal("a", pool.pickOne());
			Assert.Equal("b", pool.pickOne());
			Assert.Null(pool.pickOne());
			pool.node = pool.used.First;
			// Freeing the node under the cursor moves the cursor to the next node, b; freeing b,
			// the last one, leaves it null.
			pool.freeOne("a");
			Assert.Equal("b", pool.node.Value);
			Assert.Equal(new[] { "a" }, pool.free.ToArray());
			pool.freeOne("b");
			Assert.Null(pool.node);
			Assert.Equal("a", pool.pickOne());
		}

		[Fact]
		public void logger_counts_misses_since_reset_and_ok_tells_the_last()
		{
			Logger.reset();
			Assert.Null(Logger.assign<GameObject>(null));
			Assert.False(Logger.ok);
			Logger.assign(new GameObject("found"));
			Assert.True(Logger.ok);
			// fails still counts the earlier null assign, while ok tells only the latest.
			Assert.Equal(1, Logger.fails);
			Assert.True(Logger.failed);
			Logger.reset();
			Assert.False(Logger.failed);
		}
	}
}
