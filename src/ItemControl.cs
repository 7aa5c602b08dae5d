using UnityEngine;

namespace TCar {
// ---------------------------------------
// An item of the catalogue (child of Game/Items); goods and store entries point here.
//

public class ItemControl : MonoBehaviour {
	public int index;
	public ItemType type;

	public void init(int i) {
		index = i;
		type = (ItemType)i;
	}
}

// Order = the children of Game/Items, None first.
public enum ItemType {
	None, LightArmour, ShortSword, MagicWand, SmallAxe, GoldStone, VikingHelmet,
	MagicScroll, HeartStone, MagicLamp, WesternHat, KnightShield
}

// ---------------------------------------
}
