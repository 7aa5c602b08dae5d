/*
 * Names three spawn styles; None is zero, so it is the default.
 */
using UnityEngine;

namespace TCar {

  public enum SpawnStyle {
    None,
    Shower,
    Rotary
  }
}
