using UnityEngine;

//------------------------------------------------------------------------------

namespace TCar
{
    /// <summary>
    /// One joint of a guy's rig: its object and its swing angle around x in degrees.
    /// </summary>
    [System.Serializable]
    public struct GuyNode
    {
        public GameObject gob;
        public float ax;
    }
}
