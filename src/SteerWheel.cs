/*
 * Runs a circular steering wheel that appears under a held nav touch. updatePosition moves through
 * Off, Grab, Hold and Leave, working in screen pixels and relative to the car's on-screen forward
 * direction. addActions turns the finger's angle against the car's side into a turn request. In
 * one-finger mode it also turns the finger's distance from the wheel centre into a speed request.
 * updateGobs converts the pixel positions to gui positions for display.
 */
using UnityEngine;

namespace TCar {
// Circular wheel controller
[System.Serializable]
public class WheelItem {
   public GameObject go0;
   public GameObject go1;
   public GameObject go2;
   public Vector3 sp0;
   public Vector3 sp1;
   public Vector3 sp2;

   public WheelItem(){
   }
}

// Circular wheel steering device
[System.Serializable]
public class SteerWheel {

   public ActionTimer appear = new ActionTimer();
   public WheelItem joy;  // move zone and wheel
   public WheelItem car;  // influence direction
   public SteerHand state;
   public float range;
   public float scale;  // do not reduce below 1
   public float speedAim;
   public bool speedSet;

   private bool navDown;
   private bool navHold;
   private Vector3 navSpos;

   private CarSteering cs;  // parent ref

   public SteerWheel(){
   }

   public void init(CarSteering cs, string pathGo, float range1, float scale1, float appearInterval){
       this.cs = cs;
       range = range1;
       scale = scale1;
       state = SteerHand.Off;
       appear.set(appearInterval);

       GameObject wheelGo = GameObject.Find(pathGo);
       joy.go0 = wheelGo.transform.Find("Joy0").gameObject;
       joy.go1 = wheelGo.transform.Find("Joy1").gameObject;
       joy.go2 = wheelGo.transform.Find("Wheel").gameObject;
       car.go0 = wheelGo.transform.Find("Car0").gameObject;
       car.go1 = wheelGo.transform.Find("Car1").gameObject;
       car.go2 = wheelGo.transform.Find("Car2").gameObject;
   }

   // Basic method of wheel control
   public void updatePosition(CarControl cc, CarActions ca){
       navDown = ca.nav1.down | ca.nav2.down;
       navHold = ca.nav1.hold | ca.nav2.hold;
       // nav1 wins when it is pressed or held; otherwise nav2's position is used.
       navSpos = (ca.nav1.down | ca.nav1.hold) ? ca.nav1.spos : ca.nav2.spos;

       if(state == SteerHand.Off){
           // A new press restarts the appear timer. The wheel shows only if the touch is still
           // held when the timer runs out; otherwise Grab drops back to Off.
           if(navDown){
              appear.reset();
              setState(SteerHand.Grab);
           }
           return;
       }

       Vector3 wp = CarSteering.mainCam.WorldToScreenPoint(cc.gob.transform.position + Vector3.up * 0.25f);
       Transform mt = CarSteering.mainCam.transform;
       Matrix4x4 mc = mt.worldToLocalMatrix;
       Vector3 mf = mc.MultiplyVector(cc.gob.transform.forward);
       // cx is the car's forward in camera space, with its x and z used as screen x and y. cy is
       // cx turned a quarter turn clockwise, which gives the car's side.
       Vector3 cx = new Vector3(mf.x, mf.z).normalized;
       Vector3 cy = new Vector3(mf.z, -mf.x).normalized;

       if(state == SteerHand.Grab){
           if(!navHold){
               setState(SteerHand.Off);
           }else if(appear.timeout()){   // check appear time
               // The wheel centre is placed range pixels from the finger, in the car's forward
               // screen direction.
               joy.sp0 = navSpos + cx * range;
               joy.sp2 = navSpos + cx * range;
               setState(SteerHand.Hold);
           }
           return;
       }

       if(state == SteerHand.Hold){
           car.sp0 = wp;
           car.sp1 = wp + cx * Screen.height * 0.05f;  // front arrow
           car.sp2 = wp + cy * Screen.height * 0.05f;  // side arrow

           joy.sp1 = navSpos;
           adaptPosition();
           float dx = joy.sp1.x - joy.sp0.x;
           float dy = joy.sp1.y - joy.sp0.y;
           // This is the finger's angle around the centre in degrees, plus 90 so the wheel graphic
           // faces the finger.
           float rt = Mathf.Atan2(dy, dx) * 180f/Mathf.PI + 90f;
           joy.go2.transform.eulerAngles = new Vector3(0, 0, rt);
           updateGobs(true);

           // Detaching
           if(!navHold)
               setState(SteerHand.Leave);
           return;
       }

       // After release, the wheel is drawn once more in Hold, then hidden here on the next frame.
       if(state == SteerHand.Leave){
           updateGobs(false);
           setState(SteerHand.Off);
           return;
       }
   }

   public void addActions(CarControl cc){
       bool agile = true;

       if(state == SteerHand.Hold){
          // sDir points from the finger to the centre. Its dot product with the side arrow runs
          // from -1 to 1, and input that is exactly perpendicular or has zero length adds no turn.
          Vector2 sDir = (joy.sp1 - joy.sp0) * -1f;
          Vector2 cDir = (car.sp2 - car.sp0); 
          float dot = Vector3.Dot(cDir.normalized, sDir.normalized);
          float absDot = Mathf.Abs(dot);

          if(absDot > 0f){
             cc.actions.turnAuto += dot * cc.motion.turn.limit.y;
             cc.motion.turn.agile |= agile;
          }

          // Speed control
          if(GameSetup.Controls.fingersUsed == 1){
             float rMul = 0.24f;   // circle width = rMul*2 * Screen.height
             float dMag = 2.4f;
             float hMag = sDir.magnitude;
             // The 0.24 ratio matches the range CarsControl passes in, so rat is the finger
             // distance over the wheel radius. At height 1000, 300 pixels gives offset 0.25 and
             // 0.6 of fore.limit.x, and 228 to 252 pixels is a dead zone.
             float rat = hMag/(Screen.height * rMul);
             float spr = 0f;
             float offset = rat - 1f;
             float offsetAbs = Mathf.Abs(offset);
             float coMul = dMag;

             if(offsetAbs >= 0.05f){
                if(offset < 0){
                   // Inside the circle means forward. From the example, offset -0.25 times 2.4 is
                   // 0.6 of the forward limit.
                   spr = Mathf.Clamp01(-offset * coMul);
                   speedAim = cc.motion.fore.limit.y * spr;
                   cc.devs.engine.pedal = 1f;
                }else{
                   spr = Mathf.Clamp01(offset * coMul);
                   speedAim = cc.motion.fore.limit.x * spr;
                }
                speedSet = true;
             }
          }
       }
   }

   private void adaptPosition(){
       Vector3 dvs = (joy.sp0 - joy.sp1).normalized;
       float ldis = Vector3.Distance(joy.sp0, joy.sp1);
       // With range 240 and scale 2.4, rmin is about 92.9 and rmax about 359.0. The centre is
       // pulled along the finger direction only when the distance leaves that band.
       float rmin = (range - range/(scale * 0.68f));   // tested
       float rmax = (range + range/(scale * 0.84f));   // tested

       if(ldis < rmin){
          joy.sp0 = joy.sp1 + dvs * rmin;
          joy.sp2 = joy.sp0;
       }

       if(ldis > rmax){
          joy.sp0 = joy.sp1 + dvs * rmax;
          joy.sp2 = joy.sp0;
       }
   }

   private void updateGobs(bool show){
       // Hiding moves every piece to the world origin rather than deactivating it.
       joy.go0.transform.position = (show ? cs.toGuiPos(joy.sp0) : Vector3.zero);
       joy.go1.transform.position = (show ? cs.toGuiPos(joy.sp1) : Vector3.zero);
       joy.go2.transform.position = (show ? cs.toGuiPos(joy.sp2) : Vector3.zero);
       car.go0.transform.position = (show ? cs.toGuiPos(car.sp0) : Vector3.zero);
       car.go1.transform.position = (show ? cs.toGuiPos(car.sp1) : Vector3.zero);
       car.go2.transform.position = (show ? cs.toGuiPos(car.sp2) : Vector3.zero);
   }
   
   private void setState(SteerHand s){
      state = s;
   }
}

}
