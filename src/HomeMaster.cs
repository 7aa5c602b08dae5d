/*
 * Keeps static home data: the HomeControl of every child under Game/Homes, numbered in order, and
 * the panel texts for protection and maintenance at four levels. init must run before getLevel,
 * because the level slots stay null until the texts are filled in. getAimHome asks ObjectMaster
 * for the current aim and returns its controller only when that aim is a house.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TCar {
// ---------------------------------------
// Home Master
//

public class HomeMaster {
	public static HomesPage protect = new HomesPage();
	public static HomesPage maintain = new HomesPage();
	/// <summary>
	/// There are four slots, index 0 to 3; getLevel does no range check, so any other index throws.
	/// </summary>
	public static HomesLevel[] level = new HomesLevel[4];
	public static List<HomeControl> hcons = new List<HomeControl>();

	public static HomesLevel getLevel(int i) {
		return level[i];
	}

	// System initialisation

	public static void init() {
	   	inloadHomeControllers();
	   	inloadHomePanelStrings();
	}

	// Access to House selected by the Driver as his aim

	public static HomeControl getAimHome() {
		ObjectInfo oi = ObjectMaster.getMyAimInfo();
		// Any other object class yields null, so callers have to handle an aim that is not a home.
		return oi.oclass == ObjectClass.Houses ? (HomeControl)oi.ocon : null;
	}

	// Load and init the controller classes of all House-GameObjects

	private static void inloadHomeControllers() {
		// Only children that carry a HomeControl take an index, so children without one leave no
		// gap.
		int j = 0;
		Transform tf = ObjectLoader.findTransform("Game/Homes");
		// If the root is missing, the error is logged and hcons stays as it was.
		if (tf == null) { Debug.LogError("initHomeControllers() Root-GO not found"); return; }
		foreach (Transform child in tf) {
			HomeControl hcon = child.GetComponent<HomeControl>();
			// hcons is never cleared, so a second init call appends every home again with fresh
			// indices.
			if (hcon != null) { hcon.init(j++); hcons.Add(hcon); }
		}
	}

	// Fill strings of Home-Panel

	private static void inloadHomePanelStrings() {
		protect.titleText = "Home Protection";
		maintain.titleText = "Home Maintenance";

		level[0] = new HomesLevel();
		level[1] = new HomesLevel();
		level[2] = new HomesLevel();
		level[3] = new HomesLevel();

		// At each level the get lines say what the level will give, and the got lines describe the
		// state already reached.
		level[0].protect.get.Add("This Home will be");
        level[0].protect.get.Add("covered by the community");
		level[0].protect.got.Add("This Home is completely");
		level[0].protect.got.Add("covered by the community");

		level[1].protect.get.Add("Gives the Home a basic");
		level[1].protect.get.Add("amount of shelter");
		level[1].protect.got.Add("The Home is under basic shelter,");
		level[1].protect.got.Add("which ensures elementary safety.");

		level[2].protect.get.Add("This level provides a high");
		level[2].protect.get.Add("amount of protection");
		level[2].protect.got.Add("This Home is secured");
		level[2].protect.got.Add("by a high degree of protection");

		level[3].protect.get.Add("Assures full protection");
		level[3].protect.get.Add("and the maximum amount of shelter.");
		level[3].protect.got.Add("This home is under full protection,");
		level[3].protect.got.Add("which makes it a very safe place to live.");

		level[0].maintain.get.Add("This is barely enough to live in.");
		level[0].maintain.get.Add("It won't rain through the roof,");
		level[0].maintain.get.Add("though there is much to desire.");
		level[0].maintain.got.Add("This is just good enough to live in.");
		level[0].maintain.got.Add("It doesn't rain through the roof,");
		level[0].maintain.got.Add("though there's much to be desired else.");

		// The lists hold different numbers of lines; for example, level 1 maintain has two get
		// lines but three got lines, so readers should go by each list's Count.
		level[1].maintain.get.Add("The House will be in decent condition.");
		level[1].maintain.get.Add("Only some minor repairs might occur.");
		level[1].maintain.got.Add("The House is in Ok condition,");
		level[1].maintain.got.Add("just the usual repairs here and there.");
		level[1].maintain.got.Add("Overall, this is a fairly good place to live.");

		level[2].maintain.get.Add("This Home will be very cozy, livalbe,");
		level[2].maintain.get.Add("and impressive inside and out.");
		level[2].maintain.get.Add("Many people will be attracted to move here.");
		level[2].maintain.got.Add("This Home makes a great impression");
		level[2].maintain.got.Add("inside and out. It is very cozy,");
		level[2].maintain.got.Add("so everyone likes to live here.");

		level[3].maintain.get.Add("Push this House to top condition,");
		level[3].maintain.get.Add("so this little jewel will be an outstanding");
		level[3].maintain.get.Add("and very desireable place to live.");
		level[3].maintain.got.Add("The excellent condition of this marvel");
		level[3].maintain.got.Add("makes it an outstanding and very exclusive");
		level[3].maintain.got.Add("place to live. This easily surpasses");
		level[3].maintain.got.Add("most people's wishes and dreams.");
	}
}

// ---------------------------------------
}
