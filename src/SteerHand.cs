/*
 * Names four steering hand states; Off is zero, so it is the default.
 */
using UnityEngine;

namespace TCar {

  public enum SteerHand {
    Off,
    Grab,
    Hold,
    Leave
  }
}
