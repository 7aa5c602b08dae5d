/*
 * Lists the simulation's states: heating, running, two cooling steps and paused.
 */
namespace TCar
{
	public enum SimState
	{
		isHeating,
		isRunning,
		isCooling1,
		isCooling2,
		isPaused
	}
}
