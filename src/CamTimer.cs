/*
 * A threshold plus two timestamps; in applyInputs, t0 marks when a press began and t1 the previous
 * call.
 */
namespace TCar
{
	public class CamTimer
	{
		public float delta;

		public float t0;

		public float t1;
	}
}
