/*
 * Names four spawn modes; None is zero, so unset fields default to it.
 */
using UnityEngine;

namespace TCar {

  public enum SpawnMode {
    None,
    RoadCoins,
    CarCoins,
    CarGoods
  }
}
