/*
 * Names three spawn run states; Idle is zero, the default when unset.
 */
using UnityEngine;

namespace TCar {

  public enum SpawnRun {
    Idle,
    Norm,
    Atomic
  }
}
