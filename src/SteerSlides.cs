/*
 * Groups the two steering slides and the box behaviour flags they share. init binds the Slide1 and
 * Slide2 objects with their radii. loadConfiguration links axes to turn or speed for one or two
 * fingers, and updateState and addActions pass each frame on to both slides. SteerRect and
 * SteerAxis hold each slide's box and axis data.
 */
using UnityEngine;

namespace TCar {
// Steering slide controls
[System.Serializable]
public class SteerSlides {
   /// <summary>
   /// Read by each SteerSlide: centerBoxes lets a box jump to the touch, dragBoxes lets it follow a
   /// touch past its edge, and resetBoxes sends it home on release.
   /// </summary>
   public bool centerBoxes;
   public bool dragBoxes;
   public bool resetBoxes;

   public SteerSlide ss1;
   public SteerSlide ss2;

   // Defaults
   public SteerSlides(){
   }

   public void init(CarSteering cs, string pathGo){
       ss1.init(cs, 1, 1.2f, 0.9f, pathGo+"/Slide1");
       ss2.init(cs, 2, 0.2f, 1.2f, pathGo+"/Slide2");
   }

   public void loadConfiguration(int f){
       // Clearing first drops the links from the previous mode; any f other than 1 or 2 leaves
       // both slides without links.
       clearSlides();
       if(f == 1){
          ss1.setActive(true);
          ss2.setActive(false);
          ss1.connectAxes(SteerLink.Speed, SteerLink.Turn);
          ss2.connectAxes(SteerLink.None, SteerLink.None);
       }
       if(f == 2){
          ss1.setActive(true);
          ss2.setActive(true);
          ss1.connectAxes(SteerLink.None, SteerLink.Turn);
          ss2.connectAxes(SteerLink.Speed, SteerLink.None); 
       }
   }

   public void updateState(CarControl cc, CarActions ca){
       // The pairs cross: slide 1 falls back to nav2 and slide 2 to nav1.
       ss1.updateState(cc, ca, ca.sboxH, ca.nav2);
       ss2.updateState(cc, ca, ca.sboxV, ca.nav1);
   }

   public void addActions(CarControl cc){
       ss1.addActions(cc);
       ss2.addActions(cc);
   }

   private void clearSlides(){
       ss1.clearAxes();
       ss2.clearAxes();
   }
}

// Rectangle
[System.Serializable]
public class SteerRect {
   public GameObject go;
   public Vector3 org;    // box center 
   public Vector2 rad;    // radius (half size)

   public SteerRect(){
   }
}

// One axis of slide
[System.Serializable]
public class SteerAxis {
    public bool on;
    public GameObject go;
    public SteerIcon line0;   // rect
    public SteerIcon line1;
    public SteerIcon line2;
    public SteerLink link;    // slide to car action link

    public SteerAxis(){
    }

    public void init(GameObject boxGo, string axisName){
       clear();
       Transform axis = boxGo.transform.Find(axisName);
       // A missing axis child only logs an error and leaves go unset; under a found axis, Line0 to
       // Line2 must exist.
       if(axis == null){
          Debug.LogError("CarSteering.SteerAxis.init() Missing GO: " + axisName);
       }
       if(axis != null){
          go = axis.gameObject;
          line0.go = axis.Find("Line0").gameObject;
          line1.go = axis.Find("Line1").gameObject;
          line2.go = axis.Find("Line2").gameObject;
       }
    }

    public void clear(){
       on = false;
       link = SteerLink.None;
    }
}

}
