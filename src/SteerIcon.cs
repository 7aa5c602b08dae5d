/*
 * Groups a GameObject with two vectors; Serializable lets Unity save and edit it.
 */
using UnityEngine;

namespace TCar {

  [System.Serializable]
  public struct SteerIcon {
    public GameObject go;
    public Vector3    sp;
    public Vector3    ofs;
  }
}
