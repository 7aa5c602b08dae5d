/*
 * Names steering device choices; None is zero, the default when unset.
 */
using UnityEngine;

namespace TCar {

  public enum SteerDevice {
    None,
    Sliders,
    Wheel
  }
}
