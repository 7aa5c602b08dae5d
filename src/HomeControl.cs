using UnityEngine;

namespace TCar {
// ---------------------------------------
// A home (child of Game/Homes); its ObjectInfo.ocon points here.
//

public class HomeControl : ObjectControl {

	public void init(int i) {
		index = i;
	}
}

// ---------------------------------------
}
