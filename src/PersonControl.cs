using UnityEngine;

namespace TCar {
// ---------------------------------------
// A person (child of Game/Persons) who wants to go for a ride
//

public class PersonControl : MonoBehaviour {
	public int index;

	public void init(int i) {
		index = i;
	}
}

// ---------------------------------------
}
