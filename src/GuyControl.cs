using UnityEngine;

//------------------------------------------------------------------------------

namespace TCar
{
    /// <summary>
    /// One pedestrian. A phase machine drives the bus trip, and a simple steering model moves the
    /// body toward router.goal.
    /// </summary>
    public class GuyControl : MonoBehaviour
    {
        public int       id;
        public SceneController
                         sc;
        public CrowdControl 
                         cc;
        public GuyStory  story;
        public GuyPhase  phase;
        public GuyMove   move = new GuyMove();
        public GuyRig    rig  = new GuyRig();
        /// <summary>
        /// A struct field, mutated in place by its own methods.
        /// </summary>
        public GuyBusTrip trip;
        public SceneRouter router = new SceneRouter();

        //--------------------------------------------------------------

        public GuyControl() {}
        
        //--------------------------------------------------------------
        // assign sc from outside
        public void start(SceneController sc, CrowdControl cc) 
        { 
            // refs
            this.sc = sc;
            this.cc = cc;
            // rig
            rig.load(gameObject);
            // move init
            move.init();
            // router
            router.init(sc, gameObject);
            // phase mode for story telling
            phase = GuyPhase.Nothing;
            // Stays Nothing until startStory picks a story.
            story = GuyStory.Nothing;
            // load entity specific stuff
            trip.init(this);
        }

        //--------------------------------------------------------------

        public void updateFrame()
        {
            // if guy isnt inside the bus
            if (phase != GuyPhase.RidingBus)
            {
                // While riding, the guy is inactive and keeps its position. Movement would
                // otherwise drift it toward the goal.
                updateMoveStates();
                updateMoveVectors();
                moveGameObject();
            }
            // Stories update even while riding, because that is how the guy gets off again.
            updateStories();
        }

        //--------------------------------------------------------------
        
        public void startStory(GuyStory s)
        {
            // set story to break out
            story = s;
            // Door and range flags from an earlier trip must not carry over into a new story.
            trip.clearFlags();
            if (story == GuyStory.Nothing) phase = GuyPhase.Nothing;
            // BusTrip enters StartBusTrip, which restarts the timer for the 3 s search.
            if (story == GuyStory.BusTrip) phase = GuyPhase.StartBusTrip;
        }

        //--------------------------------------------------------------

        public void updateStories()
        {
            if (story == GuyStory.BusTrip) updateStoryBusTrip();
        }
        
        //--------------------------------------------------------------
        //   T U T O R I A L S    S T O R Y    M O D E    T R I G G E R
        //--------------------------------------------------------------
        
        public void updateStoryBusTrip()
        {
            // refresh some story related flags for bus trip story
            trip.updateFlags();

            switch (phase)
            {
                // start or wait 3 seconds to enter bus stop to prevent fluttering
                case GuyPhase.StartBusTrip: 
                {
                    // Restarts the timer so FindBusStop searches at least 3 s before committing to
                    // a stop.
                    trip.phaseStart();
                    phase = GuyPhase.FindBusStop;
                }
                break;
                // 1 find closest bus stop and walk towards with max 4 seconds detection interval
                case GuyPhase.FindBusStop: 
                {
                    // Each frame checks one more stop, so the nearest stop emerges over several
                    // frames.
                    router.findNextGoal(SceneGoalType.BusStop);
                    router.updateFoundGoal(SceneGoalType.BusStop);
                    // enough time to read all stops ~ 0.25 * 12 stops > 2.0s * boost 1.5 = 3s
                    if (trip.phaseSince(3) & router.find.bstop != null)
                    {
                        // store bus stop guy's start wait stop
                        trip.bstop1 = router.goal.bstop;
                        // leg phase on
                        phase = GuyPhase.WalkToBusStop;
                    }
                }
                break;
                    
                // 2 walk towards bus stop until bus has arrived at last destination 
                case GuyPhase.WalkToBusStop: 
                {
                    // only if the bus stop is in range
                    if (trip.inBusStopRange)
                        phase = GuyPhase.WaitForBus;
                }
                break;
                
                // 3 go to bus door (follow run along) only if door doesnt already 
                //   gobs were set before untill [Wait For Bus] is left
                case GuyPhase.WaitForBus: 
                {
                    // Waits for the bus to arrive at the guy's own start stop, bstop1.
                    if (trip.busArrivedS1())
                    {
                        // Aims at the door trigger while the bus may still be moving.
                        router.setGoal(sc.theBus.doorTrigger.gameObject, SceneGoalType.BusDoor, 1);
                        phase = GuyPhase.WalkToBus;
                    }
                }
                break;
                
                // 3B wait for bus stopped and doors open, then move ahead until close to back door 
                case GuyPhase.WalkToBus: 
                {
                    // Read from CrowdControl's flags, which were refreshed earlier this frame.
                    if (cc.trip.busHasStopped)
                    {
                        router.setGoal(sc.theBus.doorTrigger.gameObject, SceneGoalType.BusDoor, 0);
                        phase = GuyPhase.EnterBus;
                    }
                }
                break;
                
                // 4A search within the sill sphere of any opened door, disable once entered, add to riders list and prize
                case GuyPhase.EnterBus: 
                {
                    // onBusDoorSill is set from the bus side; this code only reads it.
                    if (trip.onBusDoorSill & cc.trip.busDoorsOpen)
                    {
                        // Deactivating hides the guy, and updateFrame skips movement while in
                        // RidingBus.
                        gameObject.SetActive(false);
                        sc.theBus.people.addSubGuy(this);
                        // Boarding earns 5 points and getting off earns 10.
                        Scoring.awardPrize(PrizeSpace.InWorld, gameObject, 5);
                        phase = GuyPhase.RidingBus;
                    }
                }
                break;
                
                // 4B wait for breaking and acceleration end to explode all guys plus endouble prize
                case GuyPhase.RidingBus: 
                {
                    // keep updating if not set ok since bus was delayed
                    if (sc.theBus.router.find.bstop != null)
                        trip.bstop2 = sc.theBus.router.goal.bstop;

                    // wait for next bus near to bus stop
                    if (trip.busArrivedS2() )
                        if (cc.trip.busHasStopped & cc.trip.busDoorsOpen)
                        {
                            // flow control
                            if (cc.trip.busDoorsFree & cc.trip.busLeaveFlow())
                            {
                                // The exit uses the same door trigger as boarding.
                                GameObject door = sc.theBus.doorTrigger.gameObject;
                                GameObject dot = router.goal.pointer;
                                // offset point 2m ahead of opened door
                                dot.transform.position = door.transform.position + door.transform.forward*2;
                                dot.transform.rotation = door.transform.rotation;
                                // With the pointer as goal, the guy walks about 2 units out and
                                // stops once within 0.5.
                                router.setGoal(dot, SceneGoalType.Other, 0);
                                // overwrite movement position data
                                gameObject.transform.position = door.transform.position; 
                                gameObject.transform.rotation = door.transform.rotation; 
                                // The position is set before reactivation, so the guy appears at
                                // the door rather than where it boarded.
                                gameObject.SetActive(true);
                                // continue movement with run state
                                move.setState(GuyMoveState.Walking);
                                // init temporary wait flow timer
                                trip.phaseStart();
                                // clear the guy from list
                                sc.theBus.people.addSubGuy(null); 
                                Scoring.awardPrize(PrizeSpace.InWorld, gameObject, 10);
                                // next story phase to wait for new bus stop
                                phase = GuyPhase.LeaveBus;
                            }
                        }
                }
                break;
                
                // 5 wait 5 seconds to prevent bus loop fluttering
                case GuyPhase.LeaveBus: 
                {
                    // Returning to StartBusTrip after 5 s starts the whole story again.
                    if (trip.phaseSince(5)) 
                        phase = GuyPhase.StartBusTrip;
                }
                break;
            }
        }
        
        //--------------------------------------------------------------
        // get the desired movent transition states towards goal by distance
        private void updateMoveStates()
        {
            // goal is the router's own instance, so writing distanz and reached updates the
            // router.
            SceneGoal    goal = router.goal;
            // Every rule tests the state from before this call, so at most one transition happens
            // per frame.
            GuyMoveState move0 = move.state;
            Transform   t1   = gameObject.transform;
            
            // collision front detection
            move.hits = Physics.CheckSphere(t1.position + t1.up*0.0f + t1.forward*0.4f, 0.2f, LayerMasks.anyStructure);
            
            // distance
            goal.distanz = Vector3.Distance(t1.position, goal.go.transform.position);
            // The goal counts as reached within 0.5 units.
            goal.reached = goal.distanz < 0.5f;
            
            // I - Walking by colliding or goal reached
            if (move0 == GuyMoveState.Walking   &&   (move.hits || goal.reached)) 
                move.setState(GuyMoveState.Stopping);
            // II - Resting by distance check
            if (move0 == GuyMoveState.Resting  &&  !(move.hits || goal.reached)) 
                move.setState(GuyMoveState.Starting);
            // III - Starting amp control
            if (move0 == GuyMoveState.Starting &&  move.stateAmp >= 1) 
                move.setState(GuyMoveState.Walking);
            // IV - Stopping amp control
            if (move0 == GuyMoveState.Stopping &&  move.stateAmp <= 0) 
                move.setState(GuyMoveState.Resting);
        }
        
        //--------------------------------------------------------------
        // calculate network values
        private void updateMoveVectors()
        {
            // goal pointing constants
            float halfPI = Mathf.PI/2; // max turn angle
            // goal point value to local
            Vector3 v = transform.worldToLocalMatrix.MultiplyPoint3x4(router.goal.go.transform.position);
            // The angle is 0 when the goal is dead ahead and positive when it is to the left. A
            // goal at local (-1, 0, 1) gives π/4.
            float a  = Mathf.Atan2(-v.x,v.z); // turn to location angle
            // move.head network to resulting vector
            float af = 1-Mathf.Abs(a)/halfPI; // forward speed scaler at -90,90 -> 0, 0 -> 1
            // Positive a yields negative yaw, which turns left toward the goal. a = π/4 gives at =
            // -0.5.
            float at = -a/halfPI; // turn speed value at (-90|90)=[-1..1]
            // machine state amp modification
            float dt = Timing.dtime*1.2f; // acc in approx 1 seconds
            // stateAmp scales forward speed and limb swing, with a range of 0..1.25.
            float sa = move.stateAmp; 
            // if new state then modify 
            if (move.state == GuyMoveState.Starting) sa = Mathf.Clamp(sa+dt, 0, 1.25f);
            // Falls at the same rate to 0, where Stopping turns into Resting.
            if (move.state == GuyMoveState.Stopping) sa = Mathf.Clamp(sa-dt, 0, 1.25f);
            // calc speed vectors
            move.turnSpeed.x = Mathf.Clamp(at*250, move.turnSpeed.y, move.turnSpeed.z); // turn speed x < y < z
            // Speed is af × 2 × sa, at most 2.5 units per second. af = 0.5 and sa = 1 give 1 unit
            // per second.
            move.foreSpeed.x = af*move.foreSpeed.z*sa;
            // set back
            move.stateAmp = sa;
        }

        //--------------------------------------------------------------

        private void moveGameObject()
        {          
            // move forward
            transform.position += transform.forward * move.foreSpeed.x * Timing.dtime;
            // turn left and right
            transform.Rotate(0, move.turnSpeed.x * Timing.dtime, 0);
            // animate
            animateGameObject();
            // store last position
            move.positionLst = transform.position;
        }

        //--------------------------------------------------------------

        private void animateGameObject()
        {
            // forward motion calc by 1st derivative
            Vector3 impul = transform.position - move.positionLst;
            // Only the magnitude is used, so backward motion swings the limbs just like forward
            // motion.
            Vector3 impuf = Vector3.Project(impul, transform.forward);
            // conversion to make an angulator from the speed value
            float dspeed = impuf.magnitude;
            // manual run/walk amplitude scaler
            float damp = move.stateAmp; 
            // increment animation angle by time delta speed and submit to body part
            float speed = dspeed * 7f; // 7 is a good scalar for ok looking                   
            // The step grows with distance, not time. At 2 units per second and 60 fps, the angle
            // advances about 0.23 rad per frame.
            rig.animSet(speed);
            // use animation curve to check and set blend amplitude 
            rig.animUpdate(damp);
        }
    }
}
