namespace TCar
{
	/// <summary>
	/// The goods of GoodLab; None is never spawned.
	/// </summary>
	public enum GoodType
	{
		None, ItemArmor, ItemSword, ItemWand, ItemAxe, ItemGold, ItemHelmet, ItemScroll,
		ItemHeart, ItemLamp, ItemHat, ItemShield, GemDiamond, GemStar5
	}

	/// <summary>
	/// A pooled good is Free in the pool, Active in the world, Fading after pickup.
	/// </summary>
	public enum GoodState
	{
		Free, Active, Fading
	}

	/// <summary>
	/// Items are loaded as cargo and show a sprite; gems are taken with just a message and show a mesh.
	/// </summary>
	public enum GoodGroup
	{
		Items, Gems
	}
}
