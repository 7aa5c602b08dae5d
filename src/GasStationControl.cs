using UnityEngine;

//------------------------------------------------------------------------------

namespace TCar
{
    /// <summary>
    /// A gas station. Its trigger collider connects a car's tank while the car stands in it;
    /// CarControl then fills up the taken car.
    /// </summary>
    public class GasStationControl : MonoBehaviour
    {
        public int id;

        //--------------------------------------------------------------

        public void reset(int id)
        {
            this.id = id;
        }

        //--------------------------------------------------------------

        private void OnTriggerEnter(Collider other)
        {
            CarControl cc = other.GetComponentInParent<CarControl>();
            if (cc != null)
                cc.tank.connected = true;
        }

        private void OnTriggerExit(Collider other)
        {
            CarControl cc = other.GetComponentInParent<CarControl>();
            if (cc != null)
                cc.tank.connected = false;
        }
    }
}
