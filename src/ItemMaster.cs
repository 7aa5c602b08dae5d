/*
 * Collects the ItemControl of each child under Game/Items in child order and finds one by using
 * ItemType as a list index, so that order must match the enum.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TCar {
// ---------------------------------------
// ItemMaster
//

public class ItemMaster {
	public static List<ItemControl> items;
	public static ItemControl itemNone;

	public static void init() {
		items = new List<ItemControl>();
		inloadItems();
		// This throws unless the children include an entry at the index that ItemType.None casts
		// to.
		itemNone = itemControl(ItemType.None);
	}

	public static ItemControl itemControl(ItemType t) {
		return items[(int)t];
	}

	// Load and init the controller classes

	private static void inloadItems() {
		int j = 0;
		Transform tf = ObjectLoader.findTransform("Game/Items");
		foreach (Transform child in tf) {
			ItemControl item = child.GetComponent<ItemControl>();
			if (item != null) { item.init(j++); items.Add(item); }
		}
	}

}

// ---------------------------------------
}
