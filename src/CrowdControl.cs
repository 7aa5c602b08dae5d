/*
 * Sets up the crowd of passengers and drives them every frame. At start it builds one GuyControl
 * per child of "Crowd/Guys", gives each a goal pointer, starts it and puts it on the bus-trip
 * story. Each frame it first refreshes the shared bus flags and then updates every guy, so all
 * guys read the same current flags. sc must be assigned before start().
 */
using UnityEngine;

//------------------------------------------------------------------------------

namespace TCar
{
    public class CrowdControl : MonoBehaviour
    {
        public SceneController      sc;
        public GuyControl[]         guys;
        /// <summary>
        /// GuysBusTrip is a struct held as a field, so updateFlags changes it in place; a local
        /// copy would not see the changes.
        /// </summary>
        public GuysBusTrip          trip = new GuysBusTrip();

        //--------------------------------------------------------------

        public CrowdControl() {}
        
        //--------------------------------------------------------------

        public void start() 
        { 
            setupGuys();
            // guys
            trip.init(sc);
        }

        //--------------------------------------------------------------

        public void updateFrame()
        { 
            // guys
            trip.updateFlags();
            // update all
            foreach (GuyControl guy in guys)
                guy.updateFrame();
        }

        //--------------------------------------------------------------
        
        private void setupGuys()
        {
            // Fahrgäste
            Transform guysRoot = GameObject.Find("Crowd/Guys").transform;
            Transform goalsRoot = GameObject.Find("Crowd/Goals").transform;
            // Sized by child count; with no children the array is empty and updateFrame loops over
            // nothing.
            guys = new GuyControl[guysRoot.childCount];
            for (int i = 0; i < guysRoot.childCount; ++i)
            {
                // load external head, body and eye textures randomly
                GuyControl guyTex = PeopleCon.Load(guysRoot.GetChild(i).gameObject.GetComponent<GuyControl>());
                // clone esd gobs
                guys[i] = guyTex; 
                // Each guy gets its own pointer, which GuyControl later moves to a spot two metres
                // in front of the bus door when leaving.
                guys[i].router.goal.pointer = PeopleCon.newPointer(i, goalsRoot);
                guys[i].start(sc, this); 
                // Toggle in Editor: State Betreten der Szene
                guys[i].startStory(GuyStory.BusTrip); 
            }
        }
    }
}
