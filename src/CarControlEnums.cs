/*
 * Enumerations for car kind, banner mode, direction-change permission, favored direction, driving
 * quality and routing mode.
 */
#region ENUMS

namespace TCar
{
	public enum CarType
	{
		Van, Mini, Bus, Truck
	}

	public enum CarBannerType
	{
		None, ThreeLiner
	}

	public enum CarCanChange
	{
		Never, Always, IfNotTaken,
	}

	public enum CarDirections
	{
		Left, Ahead, Right
	}

	public enum CarDriveQuality
	{
		Calm, Curvy, Wildly, Turning
	}

	public enum CarRouting
	{
		Free, Fair, Slow
	}
}

#endregion
