/*
 * Holds the movement state that GuyControl reads and writes: a state-machine value, a ramp
 * amplitude stateAmp (clamped to 0..1.25), and speed vectors laid out as current, min and max.
 */
using UnityEngine;

//------------------------------------------------------------------------------

namespace TCar
{
    [System.Serializable]
    public class GuyMove
    {
        public bool hits;
        public GuyMoveState state = GuyMoveState.Resting; // init


        public float stateAmp;

        // on duty module , acc -> speed , min , max

        public Vector3 foreSpeed = Vector3.zero;
        public Vector3 turnSpeed = Vector3.zero;

        // time sample frame
        [HideInInspector]
        public Vector3 positionLst = Vector3.zero;

        //--------------------------------------------------------------

        public void init()
        {
            foreSpeed = new Vector3(0, 0, 2);
            // x is clamped to y..z, here -150..150 degrees per second. foreSpeed.z = 2 is the top
            // forward speed, scaled by stateAmp.
            turnSpeed = new Vector3(0, -150, 150);
            // humas move init default state = resting
            setState(GuyMoveState.Resting);
        }

        //--------------------------------------------------------------

        public void setState(GuyMoveState gms)
        {
            state = gms;
        }
    }
}
