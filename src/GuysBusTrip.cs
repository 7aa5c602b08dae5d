/*
 * Bus-wide flags shared by all guys, recomputed once per frame by CrowdControl from the scene's
 * bus. init must run before updateFlags or busLeaveFlow.
 */
using UnityEngine;

//------------------------------------------------------------------------------

namespace TCar
{
    [System.Serializable]
    public struct GuysBusTrip
    {
        public bool busHasStopped;
        public bool busDoorsOpen;
        public bool busDoorsFree;  // if platform is free from any guy

        // ref
        private SceneController sc;

        //--------------------------------------------------------------
        
        public void init(SceneController sc) 
        { 
            this.sc = sc;
        }

        //--------------------------------------------------------------

        public bool busLeaveFlow()
        {
            return sc.theBus.people.leaveFlow();
        }

        //--------------------------------------------------------------

        public void updateFlags()
        {
            // Counts as stopped only when the forward speed is below 0.1 and the turn speed below
            // 1. The non-short-circuit & evaluates both sides.
            busHasStopped = Mathf.Abs(sc.theBus.cc.motion.fore.speed)<0.1f & Mathf.Abs(sc.theBus.cc.motion.turn.speed)<1;
            busDoorsOpen  = sc.theBus.doors.state == BusDoorsState.Open;
            busDoorsFree  = sc.theBus.doorTrigger.doorsFree;
        }
    }
}
