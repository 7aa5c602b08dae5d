using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace TCar.Tests
{
	// Shared services: the sim state, HUD messages, timing, pools, the logger, sounds.
	public class ServicesRulesTests
	{
		static int count(string log, string line) => Regex.Matches(log, Regex.Escape(line)).Count;

		[Fact]
		public void pause_stops_the_world_but_not_the_clock_and_shows_its_message_once()
		{
			Game g = new Game(20);
			Vector3 pos = g.my.cc.gob.transform.position;
			g.exec("press P");
			Assert.Equal(SimState.isCooling2, Sim.state);
			Assert.Equal(0f, Time.timeScale);
			float t = Timing.ctime;
			g.exec("key UpArrow 20", "press N");
			Assert.Equal(SimState.isPaused, Sim.state);
			Assert.True(Timing.ctime > t + 0.6f);
			Assert.Equal(pos, g.my.cc.gob.transform.position);
			Assert.Equal("Mini", g.my.oi.label);
			Assert.Equal(1, count(g.log, "HUD Header: Sim Paused ::"));
			int mark = g.mark;
			g.exec("press P");
			Assert.Equal(SimState.isRunning, Sim.state);
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(1, count(g.since(mark), "HUD Header: Sim Running >>"));
		}

		[Fact]
		public void pause_and_resume_triggers_do_nothing_when_already_under_way()
		{
			Game g = new Game(20);
			Sim.state = SimState.isCooling2;
			Sim.triggerStatePause();
			Assert.Equal(SimState.isCooling2, Sim.state);
			Sim.state = SimState.isCooling1;
			Assert.True(Sim.isPausing());
			Sim.state = SimState.isPaused;
			Assert.True(Sim.isPausing() && !Sim.isResuming());
			Sim.triggerStateResume();
			Assert.Equal(SimState.isHeating, Sim.state);
			Sim.triggerStateResume();
			Assert.Equal(SimState.isHeating, Sim.state);
			Sim.state = SimState.isRunning;
			Sim.triggerStatePause();
			Assert.Equal(SimState.isCooling1, Sim.state);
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
			Assert.Equal(1, Logger.fails);
			Assert.True(Logger.failed);
			Logger.reset();
			Assert.False(Logger.failed);
		}

		[Fact]
		public void sounds_pick_one_of_the_choices_and_stay_silent_when_disabled()
		{
			Host.Reset();
			GameObject go = new GameObject("Audio");
			AudioSource src = go.AddComponent<AudioSource>();
			go.AddComponent<SoundControl>().start();
			GameSetup.Audio.disabled = false;
			Random.InitState(1);
			for (int i = 0; i < 20; i++) {
				Sounds.play(Sound.CoinPick01, Sound.CoinPick02, 1f, 5f);
				Assert.InRange(src.pitch, 0.95f, 1.05f);
			}
			string[] names = src.played.Select(p => p.clip.name).Distinct().OrderBy(n => n).ToArray();
			Assert.Equal(new[] { "CoinPick01", "CoinPick02" }, names);
			GameSetup.Audio.disabled = true;
			Sounds.play(Sound.CoinPick01);
			Assert.Equal(20, src.played.Count);
			GameSetup.Audio.disabled = false;
		}
	}
}
