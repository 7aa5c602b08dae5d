namespace TCar
{
	// Where the aim lies from the own car.
	public enum CarAimLoc
	{
		None, isMe, isNear, isFar
	}
}
