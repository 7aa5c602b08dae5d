using UnityEngine;

namespace TCar {
// ---------------------------------------
// On a gismo icon of the aimer (layer Gismo); oi is the object it stands for.
//

public class GismoInfo : MonoBehaviour {
	public ObjectInfo oi;
}

// ---------------------------------------
}
