/*
 * Gathers the PersonControl of each child under Game/Persons into pcons, numbered in child order.
 * It also keeps one person as the current aim, which stays null until setAimPerson is called.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TCar {
// ---------------------------------------
// Person Master
//

public class PersonMaster {
	/// <summary>
	/// This list is never cleared, so a second init appends every person again.
	/// </summary>
	public static List<PersonControl> pcons = new List<PersonControl>();

	private static PersonControl aimPerson;

	public static void init() {
		inloadPersons();
	}

	public static PersonControl getAimPerson() {
		return aimPerson;
	}

	public static void setAimPerson(PersonControl pc) {
		aimPerson = pc;
	}

	// Load and init the controller classes of all Person-GameObjects

	private static void inloadPersons() {
		int j = 0;
		Transform tf = ObjectLoader.findTransform("Game/Persons");
		foreach (Transform child in tf) {
			PersonControl pcon = child.GetComponent<PersonControl>();
			if (pcon != null) { pcon.init(j++); pcons.Add(pcon); }
		}
	}
}

// ---------------------------------------
}
