using UnityEngine;

//------------------------------------------------------------------------------

namespace TCar
{
    /// <summary>
    /// Target state for one agent. go is never null after init, because a null target falls back to
    /// me.
    /// </summary>
    [System.Serializable]
    public class SceneGoal
    {
        public GameObject me;           // ref to the agents game object
        public GameObject pointer;      // temporary target point
        public GameObject go;           // ref to shortest distance target or me
        public Vector3 offset;          // goal or target point offset 
        public float distanz;           // temporary distance value
        public bool reached;            // distance < 0.5 flag
        public SceneGoalType type;        // to validate the desired objects

        public BusStopControl bstop;

        //--------------------------------------------------------------

        public SceneGoal()
        {
        }

        //--------------------------------------------------------------

        public void init(GameObject me)
        { 
            this.me = me;
            bstop = null;
            reset(me, SceneGoalType.Me, Vector3.zero);
        }

        //--------------------------------------------------------------

        public void reset(GameObject gob, SceneGoalType type, Vector3 offset)
        { 
            // A null target falls back to me. The distance then becomes 0, so the goal counts as
            // reached at once and the agent comes to rest.
            go   = (gob!=null) ? gob : me;
            this.offset = offset;
            // Stays infinite until updateMoveStates measures the real distance.
            distanz = float.PositiveInfinity;
            reached = false;
            this.type = type;
        }

        //--------------------------------------------------------------

        public void update(GameObject gob, SceneGoalType gtype)
        { 
            // A reset happens only when the target object changes, so repeated calls with the same
            // object keep reached and offset.
            if (!object.Equals(gob, go))
                reset(gob, gtype, Vector3.zero);
        }
    }
}
