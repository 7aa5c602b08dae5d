using UnityEngine;

//------------------------------------------------------------------------------

namespace TCar
{
    /// <summary>
    /// A plain serializable class, so Unity shows goal and find in the inspector of the owning
    /// component.
    /// </summary>
    [System.Serializable]
    public class SceneRouter
    {
        public SceneGoal goal;
        public SceneGoalFind find;

        //--------------------------------------------------------------

        public SceneRouter()
        {        
            goal = new SceneGoal();
            find = new SceneGoalFind();
        }

        //--------------------------------------------------------------

        private SceneController sc;

        /// <summary>
        /// Must be called before findNextGoal, because that reads sc.busStops and find.me.
        /// </summary>
        public void init(SceneController sc, GameObject me)
        {
            this.sc = sc;

            goal.init(me);
            find.init(me);
        }

        //--------------------------------------------------------------

        public void setGoal(GameObject go, SceneGoalType type, float distance)
        {
            // set point destination (source=bus door sill) behind the source gameobject
            Vector3 offset = (goal.me.transform.position - go.transform.position).normalized * distance;
            // done
            goal.reset(go, type, offset);
        }

        //--------------------------------------------------------------

        public void findNextGoal(SceneGoalType type)
        {
            // if goal cleared, start search cycle
            if (sc.busStops.Length>0)
            {
                // take current free list index value
                int tick = find.index;
                // measure distance to current stop
                float dis = Vector3.Distance(find.me.transform.position, sc.busStops[tick].gameObject.transform.position);
                // get current distance level
                find.rmin  = find.getRmin();
                // Only one stop is checked per call, round-robin. With 12 stops, a full sweep
                // takes 12 calls. A stop is taken only if it lies within rmax and is closer than
                // the current pick measured right now.
                if (dis < find.rmin & dis <= find.rmax)
                {
                    // This value is only kept until the next call, where getRmin recomputes it.
                    find.rmin  = dis;
                    find.bstop = sc.busStops[tick].gameObject;
                }            
                // increment index circularly
                find.index = (tick+1 >= sc.busStops.Length) ? 0 : tick+1; 
            }
        }

        //--------------------------------------------------------------

        public void updateFoundGoal(SceneGoalType type)
        {
            // adopt search result if goal is set
            if (find.bstop != null)
            {
                // goal.update resets only when the found stop changes, so the goal state survives
                // repeated calls with the same stop.
                goal.update(find.bstop, SceneGoalType.BusStop);
                // update bus stop object in goal if type matches
                goal.bstop = find.bstop.GetComponent<BusStopControl>();
            }
        }
    }
}
