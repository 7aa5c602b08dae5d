using UnityEngine;

namespace TCar {
/* *** *** * * * * * * * * * * * * * * * * ***
 * *** Damage Master
 */
public class DamageMaster : MonoBehaviour {
}

// --------------------------------------
}
