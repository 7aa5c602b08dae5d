using UnityEngine;

/* * * * * * * * * *
 * Class DriverMaster
 */

public class DriverMaster : MonoBehaviour {

}

/* * * * * * * * * *
 * Class Driver
 */

public class Driver {
}
