/*
 * Builds a Game and checks that start took the first car, ran the sim and logged no errors.
 */
using Xunit;

namespace TCar.Tests
{
	public class StartTests
	{
		[Fact]
		public void start_takes_the_first_car_and_runs_the_sim()
		{
			Game g = new Game();
			Assert.Contains("HUD Header: Sim Running >>", g.log);
			Assert.True(g.my.cc.taken);
			Assert.Equal(SimState.isRunning, Sim.state);
			Assert.DoesNotContain("[error]", g.log);
			Assert.DoesNotContain("[exception]", g.log);
		}
	}
}
