/*
 * Lists damage kinds named like CarHealth's gear and body parts.
 */
namespace TCar
{
	public enum DamageType
	{
		/// <summary>
		/// Unknown is 0, so an unset DamageType reads Unknown.
		/// </summary>
		Unknown, Gear, Body
	}
}
