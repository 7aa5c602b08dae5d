using UnityEngine;

//------------------------------------------------------------------------------

namespace TCar
{
    /// <summary>
    /// A bus stop. busArrived is set from the bus side while the bus stands stopped here.
    /// </summary>
    public class BusStopControl : MonoBehaviour
    {
        public int id;
        public bool busArrived;

        //--------------------------------------------------------------

        public void reset(int id)
        {
            this.id = id;
            busArrived = false;
        }
    }
}
