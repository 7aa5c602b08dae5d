/*
 * Pairs a tap timer with a hold timer for the camera key.
 */
namespace TCar
{
	public class CamKey
	{
		public CamTimer down = new CamTimer();

		public CamTimer hold = new CamTimer();
	}
}
