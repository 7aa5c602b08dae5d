/*
 * Drives all cars from one shared input set. start() links the steering device and cameras,
 * registers roads and builds one Car per child of the Cars object, starts each controller, then
 * applies the stored control mode. updateFrame() runs every frame. It clears and refills the
 * inputs from keyboard, gui and dialogs, and when not paused it runs each car through a fixed
 * update sequence. It then handles key commands and refreshes the gui. setControlMode switches
 * between one-finger and two-finger layouts and moves the gauges to match.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TCar {
// Controls all cars and feeds them the user input
public class CarsControl : MonoBehaviour {

   public CarSteering steering;
   public Camera mainCamera;
   public Camera guiCamera;
   public CameraControl camCon;
   public GuiController guiCon;
   public GuiDialogs guiDia;
   public bool arrowsShow;
   public GameObject arrowPrefab;
   public RoadMapper mapper;

   /// <summary>
   /// Filled by loadTrafficObjects in child order; that index also serves as the controller id and
   /// the arrow colour seed.
   /// </summary>
   public List<Car> cars = new List<Car>();       // multiple cars
   public CarActions actions = new CarActions();  // all inputs
   public CarCoMass cmass = new CarCoMass();      // tmp setting for all cars
   public ThreeLiners threels = new ThreeLiners();  // runover beeps

   // Methods ------------------------------------------------------------

   public void start() {
      threels.createList();
      steering = gameObject.GetComponent<CarSteering>();
      // The wheel range is 24 percent of screen height, for example 259.2 pixels at 1080.
      // SteerWheel uses the same ratio for its speed circle.
      steering.init(Screen.height * 0.24f, 2.4f, 0.35f);
      // Sets the static cameras that toGuiPos and the wheel read, so it must run before any
      // steering update.
      steering.give(mainCamera, guiCamera);
      loadTrafficObjects();
      initCarControllers();
      // A delta of zero keeps the stored finger count and only applies its slide configuration and
      // gauge layout.
      setControlMode(0);
   }

   // Feed actions from user input controlls
   public void updateFrame() {
      Car my = CarMaster.getMyCar();
      // Every input source only ORs flags in, so without this each press would stay set on all
      // later frames.
      actions.clear(); //!important
      actions.addKeyboardInputs();
      guiCon.updateInputs(actions);
      guiDia.updateInputs();

      if(!Sim.pausing){
         // Each car gets the same actions and runs the steps in a fixed order: state, input feed
         // and execution, moving the object, then the type-specific controller, sound, goals and
         // banner.
         foreach(Car ca in cars) {
            CarControl cc = ca.cc;
            cc.updateStates();
            cc.shadows.updateSprites();
            cc.feedActions(actions, steering, mainCamera, guiCamera);
            cc.executeActions();
            cc.moveGameObject();
            updateSubType(cc);
            cc.updateSoundSmoke(mainCamera);
            cc.updateGoalRoads();
            cc.banner.updateText();
         }
         camCon.updateTargetSpeed(my);
      }

      // Runs even while paused, so the pause key can also resume.
      executeKeyActions();
      guiCon.updateFrame(actions, my);
      guiDia.updateFrame();
   }

   /// <summary>
   /// Only Mini, Van and Bus have a sub-controller; any other type gets no extra update.
   /// </summary>
   private void updateSubType(CarControl cc){
      if(cc.type == CarType.Mini){
         cc.mc.update(actions);
      }
      if(cc.type == CarType.Van){
         cc.vc.update(actions);
      }
      if(cc.type == CarType.Bus){
         cc.bc.update(actions);
      }
   }

   // P.C. keyboard input (development and testing)
   public void executeKeyActions() {
       // Key commands
       if(!Sim.pausing){
          if(actions.keyN.down){
             CarMaster.selector.take(1);  // toggle next car
          }
          if(actions.keyC.down){
             setControlMode(1);       // toggle control mode
          }
          if(actions.keyT.down){
             CarMaster.selectNext();  // restore next car
          }         
          if(actions.keyA1.down){
             Car my = CarMaster.getMyCar();
             float hg = 1.2f;
             Spawner.sp.spawnWave(SpawnMode.RoadCoins, SpawnTypes.Pattern, SpawnRun.Norm, my.cc.gob, 25, 10f, hg);
          }
          if(actions.keyA2.down){
             Car my = CarMaster.getMyCar();
             float hg = my.oi.heights.y + 0.3f;   // good height for radar bots
             Spawner.sp.spawnWave(SpawnMode.CarCoins, SpawnTypes.Any, SpawnRun.Norm, my.cc.gob, 15, 12f, hg);
          }
          if(actions.keyA3.down){
             Car my = CarMaster.getMyCar();
             float hg = my.oi.heights.y + 0.3f;   // good height for radar bots
             Spawner.sp.spawnWave(SpawnMode.CarGoods, SpawnTypes.Any, SpawnRun.Norm, my.cc.gob, 2, 2f, hg);
          }
          // addKeyboardInputs never sets keyTop, so this fires only when another input source has
          // set it.
          if(actions.keyTop.down){
             setUpperKeys(1);
          }
          camCon.applyInputs(actions.keyV);   // view mode
       }

       // Toggles pause, then changes the gui mask by -1 on entering pause or by +1 on resuming.
       if(actions.keyPause.down){
          Sim.toggleStates();
          if(Sim.isPausing()){
             guiCon.changeMask(-1, 0, 0);
          }
          if(Sim.isResuming()){
             guiCon.changeMask(1, 0, 0);
          }
       }

       if(actions.keyEsc.down){
          AppHelper.Quit();
       }
   }

   public void setUpperKeys(int delta) {
       // Only whether delta is nonzero matters; its sign and size are ignored.
       if(delta != 0)
          guiCon.changeMask(0, -guiCon.sideUppers, 0);
   }

   public void setControlMode(int delta) {
       int f = GameSetup.Controls.fingersUsed;
       if(delta != 0){
           // Toggles the finger count: 1 becomes 2, 2 becomes 1, and a stored 0 becomes 1.
           f = (f % 2) + 1; // 1..2 fingers

           if(f == 1)
              GuiMessager.setText(GTextArea.Header, 2f, "Selected: ONE-finger controls");
           if(f == 2)
              GuiMessager.setText(GTextArea.Header, 2f, "Selected: TWO-finger controls");
           Sounds.play(Sound.BfxGongAShort01, 1f);
       }		

       // Control setup
       steering.slides.loadConfiguration(f);
       GameSetup.Controls.fingersUsed = f;

       // Move controls that are depending on layout
       float ppx = guiCon.borders.left.transform.localPosition.x;
       // Gauges are placed relative to the left border. The two-finger layout moves the tachometer
       // 1.75 and the fuelometer 1.6 units further right.
       if(f == 1){
           guiCon.tachometer.go.transform.localPosition = new Vector3(ppx+1.714f, -4.0f, 0f);
           guiCon.fuelometer.go.transform.localPosition = new Vector3(ppx+4.664f, -5.9f, 0f);
       }
       if(f == 2){
           guiCon.tachometer.go.transform.localPosition = new Vector3(ppx+3.464f, -4.0f, 0f);
           guiCon.fuelometer.go.transform.localPosition = new Vector3(ppx+6.264f, -5.9f, 0f);
       }
       guiCon.mover.relocateControls();
   }
	
    // Load roads into the roadmap and create the cars
    private void loadTrafficObjects() {
        mapper.initialize(12, 24);

        // Scans the active GameObjects in the scene. Any object whose name starts with RoadK is
        // registered as a road before mapRoads builds the map from them.
        GameObject[] ga = GameObject.FindObjectsOfType<GameObject>();
        GameObject carsRoot = GameObject.Find("Cars");

        for(int i=0; i < ga.Length; i++) {
            if(ga[i].name.StartsWith("RoadK"))
                mapper.all.roads.Add(ga[i]);
        }
        mapper.mapRoads();
        for(int i = 0; i < carsRoot.transform.childCount; i++) {
            GameObject go = carsRoot.transform.GetChild(i).gameObject;
            Car car = new Car();
            car.assignComponents(go, i);
            cars.Add(car);
        }
    }

    // Create all car controllers
    private void initCarControllers() {
        for(int i = 0; i < cars.Count; i++) {
            CarControl c = cars[i].cc;
            c.start(i);
            c.shadows.initSprites(c.gob, GameSetup.Grafix.useShadowSprites);
            c.setCenterOfMass(cmass);
            c.goal.arrowCreate(arrowPrefab, createArrowColor(i));
            c.goal.arrowShow(arrowsShow);
            // Controllers receive the mapper only after mapRoads has run, and threels only after
            // createList in start().
            c.give(mapper, threels);
            if(c.type == CarType.Mini){
               c.mc.start(c);
            }
            if(c.type == CarType.Van){
               c.vc.start(c);
            }
            if(c.type == CarType.Bus){
               c.bc.start(c);
            }
        }
    }

    // Color selector for the goal arrow
    private Color createArrowColor(int i) {
        // Each channel is a sine of the index, shifted a quarter turn per channel and mapped into
        // 0.2 to 1.0. Index 0 gives (0.6, 1.0, 0.6) with alpha 0.7.
        float rw = Mathf.PI * 0.5f;
        float rr = Mathf.Sin(i) * 0.4f + 0.6f;
        float rg = Mathf.Sin(i + rw) * 0.4f + 0.6f;
        float rb = Mathf.Sin(i + rw * 2) * 0.4f + 0.6f;
        return new Color(rr, rg, rb, 0.7f);
    }
}
}
