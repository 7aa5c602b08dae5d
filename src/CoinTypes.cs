namespace TCar
{
	/// <summary>
	/// None is never spawned; the others pick CoinLab's templates.
	/// </summary>
	public enum CoinType
	{
		None, Copper, Silver, Golden
	}

	/// <summary>
	/// A pooled coin is Free in the pool, Active in the world, Fading after pickup or expiry.
	/// </summary>
	public enum CoinState
	{
		Free, Active, Fading
	}
}
