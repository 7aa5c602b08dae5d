using UnityEngine;

//------------------------------------------------------------------------------

namespace TCar
{
    /// <summary>
    /// Round-robin search state for the nearest bus stop. index walks the stop array one entry per
    /// call.
    /// </summary>
    [System.Serializable]
    public class SceneGoalFind
    {
        [HideInInspector]
        public int index;
        public GameObject me; // vehicle game object for reference
        public GameObject bstop; // bust stop gameobject
        
        public float rmin; // minimum distance, initial vol inf
        public float rmax; // max distance to find, initial 10m

        //--------------------------------------------------------------

        public SceneGoalFind() {}

        //--------------------------------------------------------------

        public void init(GameObject me)
        { 
            this.me = me;
            bstop = null;
            // init run values
            rmin = float.PositiveInfinity;
            // Stops farther than 10 units are never picked, however long the search runs.
            rmax = 10; 
        }

        //--------------------------------------------------------------

        public float getRmin()
        {
            // Infinite until a stop is chosen. After that it is the live distance, so a moving
            // agent compares candidates against where it is now.
            return (bstop==null) ? float.PositiveInfinity : Vector3.Distance(me.transform.position, bstop.transform.position);
        }
    }
}
