/*
 * Names four spawn type choices; None is zero and the default value.
 */
using UnityEngine;

namespace TCar {

  public enum SpawnTypes {
    None,
    Any,
    List,
    Pattern
  }
}
