/*
 * Runs one on-screen touch slide made of a box, a pivot and a knob. updateState moves through Off,
 * Grab and Hold from the slide's own touch item and a fallback nav item. It converts screen
 * positions to gui positions and moves the box, pivot and knob. addActions turns the knob's offset
 * from the pivot into a turn or speed request, depending on what each axis is linked to. init must
 * run first, and connectAxes decides which axes are live.
 */
using UnityEngine;

namespace TCar {
// Slide controller
[System.Serializable]
public class SteerSlide {

   public int id;  // 1..2
   public bool activ;
   public SteerAxis ax;  // x axis
   public SteerAxis ay;  // y axis
   public SteerRect box;
   public SteerIcon pivo;  // center
   public SteerIcon knob;  // small sphere in the center
   public SteerHand hand;

   // Speed aim (set by UI like a pedal) read by CarEngine
   public float speedAim;
   public bool speedSet;

   private CarSteering cs;  // parent ref

   public SteerSlide(){
   }

   public void init(CarSteering cs, int id, float boxRadX, float boxRadY, string pathGo){
       this.cs = cs;
       this.id = id;
       activ = false;
       setState(SteerHand.Off);

       // Pivo, Knob, Ax and Ay are looked up only when the box object is found. pivo.ofs keeps the
       // pivot's offset from the box for later re-centring.
       box.go = GameObject.Find(pathGo);
       box.rad = new Vector2(boxRadX, boxRadY);

       if(box.go != null){
          pivo.go = box.go.transform.Find("Pivo").gameObject;
          knob.go = box.go.transform.Find("Knob").gameObject;
          box.org = box.go.transform.position;
          pivo.ofs = pivo.go.transform.position - box.go.transform.position;
          ax.init(box.go, "Ax");
          ay.init(box.go, "Ay");
       }
   }

   public void setActive(bool act){
       activ = act;
       box.go.SetActive(act);
   }

   public void clearAxes(){
       ax.clear();
       ay.clear();
       setState(SteerHand.Off);
   }

   public void connectAxes(SteerLink lx, SteerLink ly){
       ax.link = lx;
       bool ox = (lx != SteerLink.None);
       ax.on = ox;
       ax.go.SetActive(ox);

       ay.link = ly;
       bool oy = (ly != SteerLink.None);
       ay.on = oy;
       ay.go.SetActive(oy);
   }

   // Update hold state, based on touch input
   public void updateState(CarControl cc, CarActions ca, CarActionItem2 sbox, CarActionItem2 snav){
       // Off waits for a press on sbox. The following frame, in Grab, places the box and moves
       // straight on to Hold.
       if(hand == SteerHand.Off){
           if(sbox.down)
              setState(SteerHand.Grab);
           return;
       }

       if(hand == SteerHand.Grab){
           Vector3 spos = sbox.spos;
           onEnter(spos);
           setState(SteerHand.Hold);
           return;
       }

       if(hand == SteerHand.Hold){
           // While holding, the partner nav area can carry the touch on: once sbox is no longer
           // held, the position and hold state come from snav.
           Vector3 spos = (sbox.hold ? sbox.spos : snav.spos);
           if(sbox.hold | snav.hold){
              onStay(spos);
           }else{
              onLeave(spos);  // press away
              setState(SteerHand.Off);
           }
           return;
       }
   }

   public void onEnter(Vector3 spos){      
       Vector3 g = cs.toGuiPos(spos);
       // With centerBoxes on, the box is shifted so its pivot lands on the touch point.
       centerArea(g - pivo.ofs, g);
   }

   public void onStay(Vector3 spos){      
       Vector3 g = cs.toGuiPos(spos);
       dragArea(g);
       centerKnob(g);
   }

   public void onLeave(Vector3 spos){
       // On release, the box returns to its scene-start position when resetBoxes is set and
       // otherwise stays where it is; the knob goes back onto the pivot.
       Vector3 g = cs.slides.resetBoxes ? box.org : box.go.transform.position;  // default
       centerArea(g, g + pivo.ofs);
       centerKnob(g + pivo.ofs);
   }

   /// <summary>
   /// Shifts the box only by how far the touch lies beyond its radius. For example, radius x 1.2
   /// and a touch 1.5 to the right gives a shift of 0.3.
   /// </summary>
   private void dragArea(Vector3 pos){
       if(cs.slides.dragBoxes){
           Vector3 d = pos - box.go.transform.position;
           Vector2 r = box.rad;
           Vector3 m = Vector3.zero;
           if(d.x < -r.x) m.x = d.x + r.x;
           if(d.x >  r.x) m.x = d.x - r.x;
           if(d.y < -r.y) m.y = d.y + r.y;
           if(d.y >  r.y) m.y = d.y - r.y;
           if(m.x != 0f | m.y != 0f){
              box.go.transform.position += m;
              pivo.sp += m;
              pivo.go.transform.position = pivo.sp;
           }
       }
   }

   private void centerArea(Vector3 pos, Vector3 pivpos){
       if(cs.slides.centerBoxes){
          box.go.transform.position = pos;
          pivo.sp = pivpos;
          pivo.go.transform.position = pivo.sp;
       }
   }

   /// <summary>
   /// With only ax on, the knob keeps the pivot's x and moves vertically while the pivot slides
   /// sideways to follow. With only ay on, the roles swap. With both on, the knob is clamped inside
   /// the box and the pivot stays put.
   /// </summary>
   private void centerKnob(Vector3 pos){
       Vector3 boxp = box.go.transform.position;
       Vector3 pivp = pivo.sp - boxp;
       Vector3 knbp = pos - boxp;
       float rx = box.rad.x;
       float ry = box.rad.y;

       if(ax.on & !ay.on){
          pivp = new Vector3(Mathf.Clamp(knbp.x, -rx, rx), pivp.y, pivp.z);
          knbp = new Vector3(pivp.x, Mathf.Clamp(knbp.y, -ry, ry), knbp.z);
       }

       if(ay.on & !ax.on){
          pivp = new Vector3(pivp.x, Mathf.Clamp(knbp.y, -ry, ry), pivp.z);
          knbp = new Vector3(Mathf.Clamp(knbp.x, -rx, rx), pivp.y, knbp.z);
       }

       if(ax.on & ay.on){
          knbp = new Vector3(Mathf.Clamp(knbp.x, -rx, rx), Mathf.Clamp(knbp.y, -ry, ry), knbp.z);
       }

       pivo.go.transform.position = boxp + pivp;
       knob.go.transform.position = boxp + knbp;
   }

   public void addActions(CarControl cc){
       if(hand == SteerHand.Hold){
           if(ax.on){
              // ax reads the vertical knob offset and ay the horizontal one, matching how
              // centerKnob constrains each axis.
              float amp = knob.go.transform.position.y - pivo.go.transform.position.y;
              addAction(cc, ax, amp);
           }
           if(ay.on){
              float amp = knob.go.transform.position.x - pivo.go.transform.position.x; 
              addAction(cc, ay, amp);
           }
       }
   }

   private void addAction(CarControl cc, SteerAxis axis, float amp){
       bool agile = true;
       float rx = box.rad.x;  // half width = radius x
       float ry = box.rad.y;  // radius y
       float rz = box.rad.y * 0.5f;
       float ofs = 0f;    // offset at start

       if(axis.link == SteerLink.Turn){
          // With ofs at 0, this is amp limited to ±1000. xs reaches ±1 at the box half width, so
          // amp 0.6 with rx 1.2 adds half the turn limit.
          float length = Mathf.Clamp(Mathf.Abs(amp) - ofs, 0f, 1000f) * Mathf.Sign(amp);
          float xs = Mathf.Clamp(length/rx, -1f, 1f);
          cc.actions.turnAuto += xs * cc.motion.turn.limit.y;
          cc.motion.turn.agile |= agile;
       }

       if(axis.link == SteerLink.Speed){
          float length = Mathf.Clamp(Mathf.Abs(amp) - ofs, 0f, 1000f) * Mathf.Sign(amp);
          float xs = Mathf.Clamp(length/ry, -1f, 1f);
          // Reverse divides by half the y radius, so it saturates twice as fast. With ry 0.9, amp
          // -0.45 already gives the full fore.limit.x term, while forward needs 0.9.
          float zs = Mathf.Clamp(length/rz, -1f, 1f);

          // An amp of exactly 0 enters neither branch and leaves speedAim and speedSet unchanged.
          if(length > 0f){
             speedSet = true;
             speedAim = xs * cc.motion.fore.limit.y;
             cc.devs.engine.pedal = 1f;
          }
          if(length < 0f){
             speedSet = true;
             speedAim = -zs * cc.motion.fore.limit.x;
          }
       }
   }

   private void setState(SteerHand hs){
       hand = hs;
   }
}

}
