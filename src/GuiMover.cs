using UnityEngine;

namespace TCar { 
[System.Serializable]
public class GuiMover {
	/// <summary>
	/// Static and shared: counts tweens that moved during the last update plus any start calls
	/// since then; zero stops all tween updates.
	/// </summary>
	public  static int          actions;

	public  float               speed;
	public  AnimationCurve      curve1;
	public  AnimationCurve      curve2;
	/// <summary>
	/// Start times are drawn from this range; negative values delay a tween, so panels leave one
	/// after another.
	/// </summary>
	[Range(-1.0f, 0.0f)] public  float  timeMin = -0.6f;
	[Range( 0.0f, 0.5f)] public  float  timeMax =  0.1f;
    
	private GuiMoverTween       tacho    = new GuiMoverTween ();
	private GuiMoverTween       fuelo    = new GuiMoverTween ();
	private GuiMoverTween       footer1  = new GuiMoverTween ();
	private GuiMoverTween       footer2  = new GuiMoverTween ();
	private GuiMoverTween       slide1   = new GuiMoverTween ();
	private GuiMoverTween       slide2   = new GuiMoverTween ();
	private GuiMoverTween       bonC     = new GuiMoverTween ();
	private GuiMoverTween       bonD     = new GuiMoverTween ();
	private GuiMoverTween       bonE     = new GuiMoverTween ();
	private GuiMoverTween       bonN     = new GuiMoverTween ();
	private GuiMoverTween       bonT     = new GuiMoverTween ();
	private GuiMoverTween       bonV     = new GuiMoverTween ();
	private GuiMoverTween       bonA     = new GuiMoverTween ();
	private GuiMoverTween       bonL     = new GuiMoverTween ();
	private GuiMoverTween       bonR     = new GuiMoverTween ();
	private GuiMoverTween       rose     = new GuiMoverTween ();
	private GuiMoverTween       heart    = new GuiMoverTween ();
	private GuiMoverTween       header   = new GuiMoverTween ();
	private GuiMoverTween       frames   = new GuiMoverTween ();
	private GuiMoverTween       hand     = new GuiMoverTween ();
	private GuiMoverTween       dialog   = new GuiMoverTween ();
	private GuiMoverTween       bonP     = new GuiMoverTween ();
	private GuiMoverTween       bon1     = new GuiMoverTween ();
	private GuiMoverTween       bon2     = new GuiMoverTween ();
	private GuiMoverTween       bon3     = new GuiMoverTween ();
    
//-----------------------------------------------------------------------
    
// Tween Review
// On left/right side of screen...
//   ...slides move in and out.
//   ...device values move up and down.
//   ...actions are displayed by prompt.

public void init (GuiController gc, CarsControl cc) {
	// Overwrites the Inspector value each time init runs.
	speed = 1.25f;									// Speed of slide movement.
	actions = 0;									// No tweens running yet.

// Move-able controls.

	tacho.init   (this, gc.tachometer.go);			// Init to control behaviours.
	fuelo.init   (this, gc.fuelometer.go);			// Init to control behaviours.

	// Reads the header and footer message lines, so GuiMessager must be set up before init.
	footer1.init (this, GuiMessager.lines [(int) GTextArea.Footer1].go);	// Init to message footer.
	footer2.init (this, GuiMessager.lines [(int) GTextArea.Footer2].go);	// Init to message footer.

	slide1.init  (this, cc.steering.slides.ss1.box.go);	// Init to control settings.
	slide2.init  (this, cc.steering.slides.ss2.box.go);	// Init to control settings.

// Main controls.

	bonC.init    (this, gc.items.bonC);				// Init to control clusters
	bonN.init    (this, gc.items.bonN);				// Init to control clusters
	bonA.init    (this, gc.items.bonA);				// Init to control clusters
	bonD.init    (this, gc.items.bonD);				// Init to control clusters
	bonT.init    (this, gc.items.bonT);				// Init to control clusters
	bonL.init    (this, gc.items.bonL);				// Init to control clusters
	bonE.init    (this, gc.items.bonE);				// Init to control clusters
	bonV.init    (this, gc.items.bonV);				// Init to control clusters
	bonR.init    (this, gc.items.bonR);				// Init to control clusters
	bonP.init    (this, gc.items.bonP);				// Init to control clusters
	bon1.init    (this, gc.items.bon1);				// Init to control clusters
	bon2.init    (this, gc.items.bon2);				// Init to control clusters
	bon3.init    (this, gc.items.bon3);				// Init to control clusters
	rose.init    (this, gc.items.rose);				// Init to control clusters
	heart.init   (this, gc.items.heart);			// Init to control clusters
	header.init  (this, GuiMessager.lines [(int) GTextArea.Header].go);	// Init to message header.
	frames.init  (this, gc.items.frames);			// Init to control clusters
	hand.init    (this, gc.items.hand);				// Init to control clusters
	dialog.init  (this, gc.items.dialog);			// Init to control clusters
}

//-----------------------------------------------------------------------
    
public void start (int controlsDirection, int uppersDirection) {
	// Sign is flipped so the new side passed in becomes the direction each tween moves toward.
	int cdir = -controlsDirection;
	int udir = -uppersDirection;
	
	Vector2 timeFrame = new Vector2 (timeMin, timeMax);
	// Scale vectors give the slide axis: X and L move right, R left, Y down, per unit of
	// amplitude.
	Vector2 sideX = new Vector2 (0, 1), sideL = new Vector2 (1,  0);
	Vector2 sideY = new Vector2 (0, -1), sideR = new Vector2 (-1, 0);

	// Makes update run at least once so the tweens started here take their first step.
	actions++;						// Allow for mid-animation initial action.

	if (cdir != 0) {

		// Amplitude is the slide distance in local units; the trailing numbers are layout notes.
		tacho.start (cdir, 2.6f, timeFrame, sideX);	// 2.8-0.2
		fuelo.start (cdir, 1.6f, timeFrame, sideX);	// 1.8-0.2
		footer1.start (cdir, 0.65f, timeFrame, sideX);	// 0.8-0.15
		footer2.start (cdir, 0.65f, timeFrame, sideX);	// 0.8-0.15
		slide1.start (cdir, 3.2f, timeFrame, sideX);	// 3.5-0.3 (3.5-0.3 = 3.0-0.0)
		slide2.start (cdir, 3.8f, timeFrame, sideX);	// 4.3-0.5 (0.5+3.0=3.5)

		bonC.start (cdir, 1.4f, timeFrame, sideL);	// 1.617-0.117
		bonD.start (cdir, 1.4f, timeFrame, sideL);	// 1.617-0.117
		bonE.start (cdir, 1.4f, timeFrame, sideL);	// 1.617-0.117
		bonN.start (cdir, 2.5f, timeFrame, sideR);	// 1.813-0.213, 2.8-0.5
		bonA.start (cdir, 1.4f, timeFrame, sideR);	// 1.617-0.117
		bonT.start (cdir, 2.5f, timeFrame, sideR);	// 1.813-0.213, 2.8-0.5
		bonL.start (cdir, 1.4f, timeFrame, sideR);	// 1.617-0.117
		bonV.start (cdir, 2.5f, timeFrame, sideR);	// 1.813-0.213, 2.8-0.5
		bonR.start (cdir, 1.4f, timeFrame, sideR);	// 1.617-0.117
		rose.start (cdir, 1.4f, timeFrame, sideR);	// 1.617-0.117
		heart.start (cdir, 1.4f, timeFrame, sideY);	// 1.617-0.117
		frames.start (cdir, 1.4f, timeFrame, sideY);	// 1.617-0.117
		hand.start (cdir, 1.4f, timeFrame, sideY);	// 1.617-0.117

		dialog.start (cdir, 1.4f, timeFrame, sideY);	// 1.617-0.117
	}

	if (udir != 0) {
		bonP.start (udir, 1.03f, timeFrame, sideY);	// 1.7-0.2, 2.0-0.3
		bon1.start (udir, 1.03f, timeFrame, sideY);	// 1.7-0.2, 2.0-0.3
		bon2.start (udir, 1.03f, timeFrame, sideY);	// 1.7-0.2, 2.0-0.3
		bon3.start (udir, 1.03f, timeFrame, sideY);	// 1.7-0.2, 2.0-0.3

		header.start (udir, 1.03f, timeFrame, sideY);	// 1.7-0.2 = 1.5
	}
}

//-----------------------------------------------------------------------

// Update slide-show state machine.     
    
public void update () {
	if (actions > 0) {
		// Reset first; every tween still moving bumps it again, so it stays above zero until all
		// have finished.
		actions = 0;		// Because any initializing new actions will bump it!

		tacho.updatePos ();				// If time irrelevant, wait for another start.
		fuelo.updatePos ();				// If time irrelevant, wait for another start.
		footer1.updatePos ();			// If time irrelevant, wait for another start.
		footer2.updatePos ();			// If time irrelevant, wait for another start.
		slide1.updatePos ();			// If time irrelevant, wait for another start.
		slide2.updatePos ();			// If time irrelevant, wait for another start.

		bonC.updatePos ();				// If time irrelevant, wait for another start.
		bonD.updatePos ();				// If time irrelevant, wait for another start.
		bonE.updatePos ();				// If time irrelevant, wait for another start.
		bonN.updatePos ();				// If time irrelevant, wait for another start.
		bonT.updatePos ();				// If time irrelevant, wait for another start.
		bonV.updatePos ();				// If time irrelevant, wait for another start.
		bonA.updatePos ();				// If time irrelevant, wait for another start.
		bonL.updatePos ();				// If time irrelevant, wait for another start.
		bonR.updatePos ();				// If time irrelevant, wait for another start.
		rose.updatePos ();				// If time irrelevant, wait for another start.

		bonP.updatePos ();				// If time irrelevant, wait for another start.
		bon1.updatePos ();				// If time irrelevant, wait for another start.
		bon2.updatePos ();				// If time irrelevant, wait for another start.
		bon3.updatePos ();				// If time irrelevant, wait for another start.

		heart.updatePos ();				// If time irrelevant, wait for another start.
		frames.updatePos ();			// If time irrelevant, wait for another start.
		header.updatePos ();			// If time irrelevant, wait for another start.
		hand.updatePos ();				// If time irrelevant, wait for another start.
		dialog.updatePos ();			// If time irrelevant, wait for another start.
	}
}

//-----------------------------------------------------------------------

public void relocateControls () {
// Re-capture home positions at the next start.
	slide1.relocate = true;
	slide2.relocate = true;

	tacho.relocate = true;
	fuelo.relocate = true;
}

//-----------------------------------------------------------------------
		
}

/// <summary>
/// One panel's slide: it moves from home along scale by amp, shaped by curve1 or curve2.
/// </summary>
public class GuiMoverTween {
	public  float       time;
	public Vector3      home;
	public GameObject   go;
	public int          action;
	public int          side;
	public float        amp;
	public Vector2      scale;
	public bool         relocate;
	private GuiMover    gm;

public void init (GuiMover gm, GameObject go) {
		this.gm = gm;
		this.go = go;
		
		relocate = true;
	}
    
public void start (int side, float amp, Vector2 times, Vector2 scale) {
		// A restart during a move only changes side and amp, so the panel never jumps back to time
		// zero.
		if (action == 0) {
			action = 1;					// Go both, now/stay.
			time = Random.Range (times.x, times.y);
			this.scale = scale;			// Hand-in-glove, settings.

			// Home is captured only when a new move starts, and only if relocate is set.
			saveHome ();				// Remember proper position.
		}
		this.side = side;				// Always, so annul goes away.
		this.amp = amp;					// Always, in case mid-move.
	}
    
public void updatePos () {
		if (action > 0) {				// If I have work to do.
			// The curve is chosen by side; (ff - 1) * amp gives the offset from home, so ff = 1
			// means at home.
			float ff = (side > 0 ? gm.curve1.Evaluate (time) : gm.curve2.Evaluate (time));
			setPos ((ff - 1) * amp);

			// After reaching 1 the side is reversed, so the next start with no new side sends the
			// panel back.
			if (time >= 1.0f) {			// If test of travel ends.
				action = 0;				// mover shuts-down.
				side = -side;			// element retreats.
			}
			// Time advances after the position is set, so the first frame draws at the start time.
			time += gm.speed * Timing.dtime;// Each GUI run.
			GuiMover.actions++;
		}
	}

private void setPos (float pos) {
		go.transform.localPosition = home + new Vector3 (pos * scale.x, pos * scale.y, 0.0f);
	}

public void saveHome () {
		if (relocate) {
			relocate = false;			// Only once, until relocation is asked for again.
			home = go.transform.localPosition;			// Remember home base.
		}
   }
}


}
