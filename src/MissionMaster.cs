/*
 * Gathers the MissionControl of each child under Game/Missions, numbered in child order, and
 * returns one by MissionType used as a list index; missionNone is cached right after loading.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TCar {
// ---------------------------------------
// MissionMaster
//

public class MissionMaster {
	public static List<MissionControl> missions;
	public static MissionControl missionNone;

	public static void init() {
		missions = new List<MissionControl>();
		inloadMissions();
		// This throws unless the loaded list has an entry at the index of MissionType.None.
		missionNone = missionControl(MissionType.None);
	}

	public static MissionControl missionControl(MissionType t) {
		return missions[(int)t];
	}

	// Load and init the controller classes

	private static void inloadMissions() {
		int j = 0;
		Transform tf = ObjectLoader.findTransform("Game/Missions");
		foreach (Transform child in tf) {
			MissionControl mcon = child.GetComponent<MissionControl>();
			if (mcon != null) { mcon.init(j++); missions.Add(mcon); }
		}
	}

}

// ---------------------------------------
}
