/*
 * Collects traffic lights, bus stops and gas stations from the children of three named scene
 * objects and gives each its child index as id. Each frame, only the traffic lights are updated.
 * theBus and theSchool are not filled in here.
 */
using UnityEngine;

//------------------------------------------------------------------------------

namespace TCar
{
    public class SceneController: MonoBehaviour
    {
        public StopLightControl[]   stopLights;  // traffic lights
        public BusStopControl[]     busStops;
        public GasStationControl[]  gasStations;
        public BusControl           theBus;  // we have one bus 
        public SchoolController     theSchool;  // one school with students / children
        
        public SceneController() {}
        //---------------------------------------------------------

        public void start()
        {
            loadGobComponents();
        }
        //---------------------------------------------------------

        public void updateFrame()
        {
            // stopLights stays null until start() runs, so calling this first throws.
            foreach (StopLightControl slc in stopLights)
                slc.updateFrame();
        }

        //---------------------------------------------------------

        private void loadGobComponents()
        {
            // Stoplights (Traffic Lights)
            Transform gobSL = GameObject.Find("StopLights").transform;
            // All three named objects must exist: GameObject.Find returns null otherwise, and
            // reading .transform then throws.
            Transform gobBS = GameObject.Find("BusStops").transform;
            Transform gobGS = GameObject.Find("GasStations").transform;
            stopLights = new StopLightControl[gobSL.childCount];
            busStops = new BusStopControl[gobBS.childCount];
            gasStations = new GasStationControl[gobGS.childCount];

            for (int i = 0; i < gobSL.childCount; ++i )
            {
                // The child must carry the component; a null from GetComponent makes the start
                // call throw.
                stopLights[i] = gobSL.GetChild(i).gameObject.GetComponent<StopLightControl>();
                stopLights[i].start(i); // assigns id
            }

            for (int i = 0; i < gobBS.childCount; ++i )
            {
                busStops[i] = gobBS.GetChild(i).gameObject.GetComponent<BusStopControl>();
                // Ids are distinct child indices. GuyBusTrip.busArrivedS2 compares them to tell
                // the start stop from the next stop.
                busStops[i].reset(i); // assigns id
            }

            for (int i = 0; i < gobGS.childCount; ++i )
            {
                gasStations[i] = gobGS.GetChild(i).gameObject.GetComponent<GasStationControl>();
                gasStations[i].reset(i); // assigns id
            }  
        }
    }
}
