/*
 * Names three steering link choices; None is zero and the default.
 */
using UnityEngine;

namespace TCar {

  public enum SteerLink {
    None,
    Turn,
    Speed
  }
}
