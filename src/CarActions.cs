/*
 * Collects one frame of player input as a set of flag items. clear() resets every down and hold
 * flag, the touch positions and the turnAuto sum. addKeyboardInputs() then ORs keyboard state into
 * the items. Flags are only ever raised with |=, so input sources that run later in the same frame
 * add to the keyboard presses and never erase them. Callers must clear before adding each frame,
 * or raised flags carry over.
 */
using UnityEngine;

namespace TCar {

// Input deliveries on every frame
[System.Serializable]
public class CarActions {

    /// <summary>
    /// The arrow items only have their down flag set, and addKeyboardInputs sets it from GetKey, so
    /// for arrows down stays true on every frame the key is held, not only on the press frame.
    /// </summary>
    public CarActionItem1   arrowL;
    public CarActionItem1   arrowR;
    public CarActionItem1   arrowU;
    public CarActionItem1   arrowD;

    // Keyboard keys
    public CarActionItem1   keyA;
    public CarActionItem1   keyL;
    public CarActionItem1   keyN;
    public CarActionItem1   keyR;
    public CarActionItem1   keyC;
    public CarActionItem1   keyD;
    public CarActionItem1   keyE;
    public CarActionItem1   keyT;
    public CarActionItem1   keyV;
    public CarActionItem1   keyEsc;
    public CarActionItem1   keyPause;
    public CarActionItem1   keyA1;
    public CarActionItem1   keyA2;
    public CarActionItem1   keyA3;

    // Virtual keys
    public CarActionItem1   keyTop;

    /// <summary>
    /// These touch items also carry a screen position in spos. sboxH and sboxV drive the two
    /// steering slides, and nav1 and nav2 act both as the slides' fallbacks and as the wheel's
    /// touch source.
    /// </summary>
    public CarActionItem2   sboxH;
    public CarActionItem2   sboxV;

    // Touch space nav areas
    public CarActionItem2   nav1;
    public CarActionItem2   nav2;

    // Aggregated output values
    public float turnAuto;

    // Constructor ------------------------------------------

    public CarActions() {
       // Every item must be allocated before clear() runs, because clear() writes through each
       // reference.
       arrowL = new CarActionItem1();
       arrowR = new CarActionItem1();
       arrowU = new CarActionItem1();
       arrowD = new CarActionItem1();
       keyA = new CarActionItem1();
       keyL = new CarActionItem1();
       keyN = new CarActionItem1();
       keyR = new CarActionItem1();
       keyC = new CarActionItem1();
       keyD = new CarActionItem1();
       keyE = new CarActionItem1();
       keyT = new CarActionItem1();
       keyV = new CarActionItem1();
       keyEsc = new CarActionItem1();
       keyPause = new CarActionItem1();
       keyA1 = new CarActionItem1();
       keyA2 = new CarActionItem1();
       keyA3 = new CarActionItem1();
       keyTop = new CarActionItem1();

       sboxH = new CarActionItem2();
       sboxV = new CarActionItem2();
       nav1 = new CarActionItem2();
       nav2 = new CarActionItem2();
       clear();
    }

    // Methods --------------------------------------------

    public void clear(){
       // Only the flags a source may set this frame are reset; keyV also clears up, because
       // addKeyboardInputs sets it on release.
       arrowL.down = false; arrowL.hold = false;
       arrowR.down = false; arrowR.hold = false;
       arrowU.down = false; arrowU.hold = false;
       arrowD.down = false; arrowD.hold = false;

       keyA.down = false;   keyA.hold = false;
       keyL.down = false;   keyL.hold = false;
       keyN.down = false;   keyN.hold = false;
       keyR.down = false;   keyR.hold = false;
       keyC.down = false;   keyC.hold = false;
       keyD.down = false;   keyD.hold = false;
       keyE.down = false;   keyE.hold = false;
       keyT.down = false;   keyT.hold = false;
       keyV.down = false;   keyV.hold = false;
       keyV.up = false;
       keyEsc.down = false;
       keyPause.down = false; keyPause.hold = false;
       keyA1.down = false;    keyA1.hold = false;
       keyA2.down = false;    keyA2.hold = false;
       keyA3.down = false;    keyA3.hold = false;
       keyTop.down = false;   keyTop.hold = false;

       // Touch items also reset their screen position to zero, so no position from an earlier
       // frame remains.
       nav1.down = false;
       nav1.hold = false;
       nav1.spos = Vector2.zero;

       nav2.down = false;
       nav2.hold = false;
       nav2.spos = Vector2.zero;

       sboxH.down = false;
       sboxH.hold = false;
       sboxH.spos = Vector2.zero;

       sboxV.down = false;
       sboxV.hold = false;
       sboxV.spos = Vector2.zero;

       // Steering devices add their turn to turnAuto with +=, so zeroing it here keeps one frame's
       // turn from adding onto the next.
       turnAuto = 0f;
    }

    public void addKeyboardInputs(){
       // Flags are set with |= true and are never assigned false here, so a flag another source
       // already raised this frame is kept.
       bool p = true;

       if(Input.GetKey(KeyCode.Keypad8) | Input.GetKey(KeyCode.UpArrow))
          arrowU.down |= p;

       if(Input.GetKey(KeyCode.Keypad5) | Input.GetKey(KeyCode.DownArrow))
          arrowD.down |= p;

       if(Input.GetKey(KeyCode.Keypad4) | Input.GetKey(KeyCode.LeftArrow))
          arrowL.down |= p;

       if(Input.GetKey(KeyCode.Keypad6) | Input.GetKey(KeyCode.RightArrow))
          arrowR.down |= p;

       // Keyboard
       if(Input.GetKeyDown(KeyCode.A))      keyA.down |= p;
       // down comes from GetKeyDown, so it is true only on the press frame; Esc, P and 1 to 3 get
       // no hold flag from the keyboard.
       if(Input.GetKeyDown(KeyCode.N))      keyN.down |= p;
       if(Input.GetKeyDown(KeyCode.L))      keyL.down |= p;
       if(Input.GetKeyDown(KeyCode.R))      keyR.down |= p;
       if(Input.GetKeyDown(KeyCode.C))      keyC.down |= p;
       if(Input.GetKeyDown(KeyCode.D))      keyD.down |= p;
       if(Input.GetKeyDown(KeyCode.E))      keyE.down |= p;
       if(Input.GetKeyDown(KeyCode.T))      keyT.down |= p;
       if(Input.GetKeyDown(KeyCode.V))      keyV.down |= p;
       if(Input.GetKeyDown(KeyCode.Escape)) keyEsc.down |= p;
       if(Input.GetKeyDown(KeyCode.P))      keyPause.down |= p;
       if(Input.GetKeyDown(KeyCode.Alpha1)) keyA1.down |= p;
       if(Input.GetKeyDown(KeyCode.Alpha2)) keyA2.down |= p;
       if(Input.GetKeyDown(KeyCode.Alpha3)) keyA3.down |= p;

       // Keyboard
       if(Input.GetKey(KeyCode.A)) keyA.hold |= p;
       // hold comes from GetKey and stays true on every frame the key is held.
       if(Input.GetKey(KeyCode.N)) keyN.hold |= p;
       if(Input.GetKey(KeyCode.L)) keyL.hold |= p;
       if(Input.GetKey(KeyCode.R)) keyR.hold |= p;
       if(Input.GetKey(KeyCode.C)) keyC.hold |= p;
       if(Input.GetKey(KeyCode.D)) keyD.hold |= p;
       if(Input.GetKey(KeyCode.E)) keyE.hold |= p;
       if(Input.GetKey(KeyCode.T)) keyT.hold |= p;
       if(Input.GetKey(KeyCode.V)) keyV.hold |= p;
       // Only V also records its release frame in up; camera control receives the whole keyV item.
       if(Input.GetKeyUp(KeyCode.V)) keyV.up |= p;
    }
}

}
