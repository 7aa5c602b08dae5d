using UnityEngine;

//------------------------------------------------------------------------------

namespace TCar
{
    /// <summary>
    /// Per-guy trip state, held by value in GuyControl and mutated in place.
    /// </summary>
    [System.Serializable]
    public struct GuyBusTrip
    {
        public bool onBusDoorSill;
        public bool inBusStopRange;

        /// <summary>
        /// Set once the guy commits to a stop in FindBusStop.
        /// </summary>
        public BusStopControl bstop1;  // start bus stop game object found by guy
        /// <summary>
        /// Kept in sync with the bus's current goal while riding.
        /// </summary>
        public BusStopControl bstop2;  // next bust stop game object which bus has reached

        public float timestamp;

        // guy refs
        private GuyControl gc;

        //--------------------------------------------------------------

        public void init(GuyControl gc) 
        {
            this.gc = gc;
        }

        //--------------------------------------------------------------
        // store start time
        public void phaseStart()
        {
            timestamp = Timing.ctime;
        }

        //--------------------------------------------------------------
        
        public bool phaseSince(float seconds)
        {
            // Strictly later, so phaseSince(0) is false in the frame phaseStart ran.
            return Timing.ctime > timestamp+seconds;
        }

        //--------------------------------------------------------------
        
        public void clearFlags()
        {
            onBusDoorSill  = false;
            inBusStopRange = false;
        }
        
        //--------------------------------------------------------------

        public void updateFlags()
        {
            // bus stop in range only if found
            if (gc.router.find.bstop != null)
            {
                float dist = Vector3.Distance(gc.router.find.bstop.transform.position, gc.gameObject.transform.position);
                // The guy is in range within 2 units. Without a found stop, the flag keeps its
                // last value until clearFlags.
                inBusStopRange = dist < 2.0f;
            }

            // on bus sill detection is done from bus side, update in guy script only
        }

        //--------------------------------------------------------------

        public bool busArrivedS1()
        {
            // False while no start stop is set.
            return bstop1 != null && bstop1.busArrived;
        }

        //--------------------------------------------------------------

        public bool busArrivedS2()
        {
            int id1 = (bstop1 == null) ? -1 : bstop1.id;
            // A missing stop maps to -1. The bus must reach a stop other than the start one before
            // the guy can leave.
            int id2 = (bstop2 == null) ? -1 : bstop2.id;
            // b2 arrival and different from b1.
            return (bstop2 != null) && bstop2.busArrived  &  (id1 != id2);  // must be different from start stop which is now outside interesting range
        }
    }
}
