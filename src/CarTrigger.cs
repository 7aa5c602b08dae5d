using UnityEngine;

namespace TCar {
// Car trigger: finds the parent car controller
public class CarTrigger : MonoBehaviour {

    public CarControl cc;
 
    private void Start () {
        // Looks up the parent car once at Start; cc stays null if there is none.
        cc = gameObject.GetComponentInParent<CarControl>();
    }
 
}
}
