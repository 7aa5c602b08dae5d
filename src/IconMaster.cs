/*
 * Collects the IconControl of each child under Game/Icons, numbered in child order, and looks them
 * up by IconType cast to int, so the child order must match the IconType values.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TCar {
// ---------------------------------------
// IconMaster
//

public class IconMaster {
	public static List<IconControl> icons;

	public static void init() {
		icons = new List<IconControl>();
		inloadSprites();
	}

	public static IconControl getIcon(IconType t) {
		return icons[(int)t];
	}
	public static Sprite getSpriteOf(IconType t) {
		return icons[(int)t].sprite;
	}

	// Load and init the controller classes of all Icon-GameObjects

	private static void inloadSprites() {
		int j = 0;
		Transform tf = ObjectLoader.findTransform("Game/Icons");
		foreach (Transform child in tf) {
			IconControl icon = child.GetComponent<IconControl>();
			if (icon != null) { icon.init(j++); icons.Add(icon); }
		}
	}

}

// ---------------------------------------
}
