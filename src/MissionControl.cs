using UnityEngine;

namespace TCar {
// ---------------------------------------
// A mission (child of Game/Missions)
//

public class MissionControl : MonoBehaviour {
	public int index;

	public void init(int i) {
		index = i;
	}
}

// Order = the children of Game/Missions, None first.
public enum MissionType {
	None, Delivery, BusTrip
}

// ---------------------------------------
}
