using UnityEngine;

//------------------------------------------------------------------------------

namespace TCar
{
    /// <summary>
    /// A traffic light: its lamps (children Red, Yellow, Green, each with a Renderer) cycle
    /// green, yellow, red on a timer.
    /// </summary>
    public class StopLightControl : MonoBehaviour
    {
        public int id;
        public int phase;               // 0 green, 1 yellow, 2 red
        public float time;              // seconds left in this phase
        public float greenTime = 6f;
        public float yellowTime = 2f;
        public float redTime = 8f;

        private Renderer red;
        private Renderer yellow;
        private Renderer green;

        //--------------------------------------------------------------

        public void start(int id)
        {
            this.id = id;
            red = transform.Find("Red").GetComponent<Renderer>();
            yellow = transform.Find("Yellow").GetComponent<Renderer>();
            green = transform.Find("Green").GetComponent<Renderer>();
            time = 0f;
            // Even ids start on green, odd ids on red. Green plus yellow last as long as red, so
            // the two lights of a crossing (ids 2k and 2k+1) never show green together.
            setPhase((id % 2 == 0) ? 0 : 2);
        }

        //--------------------------------------------------------------

        public void updateFrame()
        {
            time -= Timing.dtime;
            if (time <= 0f)
                setPhase((phase + 1) % 3);
        }

        //--------------------------------------------------------------

        private void setPhase(int p)
        {
            phase = p;
            // Added, not set, so an overshoot is taken from the next phase.
            time += (p == 0) ? greenTime : (p == 1) ? yellowTime : redTime;
            green.enabled = (p == 0);
            yellow.enabled = (p == 1);
            red.enabled = (p == 2);
        }
    }
}
