using UnityEngine;

namespace TCar {
/// <summary>
/// Routes pointer presses on HUD icons into CarActions, drives the hand tool and dialogs, and runs
/// the panel slides and gauges each frame.
/// </summary>
public class GuiController : MonoBehaviour {
	public  Camera          guiCamera;			// Camera, GUI objects are rendered to.
	public  Camera          mainCamera;			// Camera, for other objects.

	public  int             sideAimer;			// 1=right, -1=left, Aimer tablet position.
	public  int             sideUppers;			// 1=right, -1=left, topmost overlay panel position.
	public  int             sideControls;		// 1=right, -1=left, controls panel position.

	public  GuiMover        mover;				// Provides tween effect for panel switches.
	public  GuiCanvas       canvas;				// Parameters matched with GUI images.

	public  GuiItems        items;				// On-Screen objects of messages & info panels.
	public  GuiSprites      sprites;			// On-Screen control pad objects.
	public  GuiIcons        icons;				// Click 'em, they do stuff (like dial, message).
	public  GuiBorders      borders;			// Stop-edge affects for limited GUI screens.
	public  GuiTachometer   tachometer;			// On-Screen RPM display animates.
	public  GuiFuelometer   fuelometer;			// On-Screen fuel gauge monitors tank.
	public  GuiHealth       health;				// On-Screen heart beats when damaged.
	public  GuiFrames       frames;				// On-Screen fps display.

	public  GuiAdapter      adapt;				// Controls ratio of width / height.

	private GuiDialogs      gd;					// For sending-to / getting-from dialogue.
	private GuiAiming       gaim;				// For walking around = aiming-at.
    
	private GuiRaycaster    rayGui     = new GuiRaycaster();
	private GuiRaycaster    rayGismo   = new GuiRaycaster();

// Start-up sequence.

public void start () {
	gd    = GetComponent <GuiDialogs> ();			// Gui (our self) Get messages
	gaim  = GetComponent <GuiAiming > ();			// Gui (our self) Get pointers

	sideAimer    = -1;								// Aimer tablet display --> Left.
	sideUppers   = +1;								// Upper tablet display --> Right.
	sideControls = +1;								// Control board display -> Right.

	// Runs before any panel tween saves its home position, so the saved homes already include the
	// aspect-ratio shift.
	adapt.itemsToScreenRatio ();					// Give screen width/height = bonus.

	frames.init ();									// Remember start fps time.
    
// Initial population of objects.
    
	ObjectMaster.init (this, gaim);					// Objects around world can be seen.
	HomeMaster.init ();								// Where's a good place to visit?
	PersonMaster.init ();							// Wants to go for a ride.
	CarMaster.init (this, gaim);					// Those personal rides, please.
	ChatMaster.init (0);							// Eyes front, disable emotions.
	ItemMaster.init ();								// Out mission, should you choose to accept it.
	MissionMaster.init ();							// Can decline it later.
	StoreControl.init ();							// Need supplies to deliver.
	IconMaster.init ();								// Click on objects, they react.
	ShellMaster.init ();							// GUI crews, that rocks.
	TreeMaster.init ();								// New home for the nations.

	// The canvas is initialised after the masters above; Sim then reads its aspect ratio, so
	// Sim.init must follow it.
	canvas.init   (mainCamera);						// Must proceed iconMaster.
	Sim.init      (canvas);							// Use canvas aspect ratio.
	gaim.init     (this);							// Give pointer assistance.
}
    
//===========================================================================
    
// Send sub-items to appropriate managers.

public void initMover (CarsControl cc) {
	mover.init (this, cc);							// Enable slide show effects.
}   

//===========================================================================

// Panel switching handler.

public void changeMask (int aimer, int uppers, int controls) {
	// Note: Order matters.

	if (aimer   != 0) sideAimer    = aimer;			// 1=right, -1=left.
	// Zero means leave that side as it is, so callers can switch one panel group without touching
	// the others.
	if (uppers  != 0) sideUppers   = uppers;		// 1=right, -1=left.
	if (controls!= 0) sideControls = controls;		// 1=right, -1=left.
	// The pointer is hidden or shown before the slide starts, so it is already in the right state
	// while panels move.
	if (aimer   != 0) gaim.pointer.hide (aimer < 0);// Before slide-switching.
	// The mover gets the raw arguments, not the stored sides, so a zero still means no slide for
	// that group.
	if (uppers!=0 || controls!=0)
		mover.start (controls, uppers);				// Must proceed slide reset.
}

//===========================================================================

// Simulation state locking around rendering.

private void OnPreRender () {
	// Unlock happens before the camera renders and lock again after it, so the render reads shared
	// state while the simulation is stopped.
	Sim.onStateStopping ();						// Release locked variables.
}

private void OnPostRender () {
	Sim.onStateStarting ();						// Lock shared variables for the simulation.
}

//===========================================================================

// Rendering handler for animated feedback.

public void updateFrame (CarActions ca, Car myCar) {
	// When paused the gauges and icons freeze, but mover.update still runs so a slide in progress
	// completes.
	if (!Sim.pausing) {
		gaim.updateFrame ();						// Ahead, which thing are we pointing at.

		// Icon highlights read the CarActions that updateInputs filled during this frame.
		updateIcons (ca, myCar.cc); 				// Highlight on controls (alas yet not GUI).
		updateIconAimState (myCar); 				// Surprise (sometimes) when you get there.

		tachometer.updateInGui  (myCar.cc);			// Engine speed decoration.
		fuelometer.updateToGui  (myCar.cc);			// Fuel water hose coming out of guage.
		health.updateToGui      (myCar.cc);			// Health heart beats in your breast.
	}
	// Outside the pause check so panel slides keep moving while paused.
	mover.update ();								// Gui slide shows, but still moving.
}

//===========================================================================

// Input event handler, for the mouse or for up to two touches.

public void updateInputs (CarActions actions) {

// Don't-look-before-you-leap, uncontrollable-joy-stick.
	if (gd.book.state != BookState.Free) return;

// Cannot mix touch-event with mouse-event, listen to one at a time, to avoid nulls.

	bool touch = GameSetup.Controls.touchSupport;

	// Touch and mouse are read exclusively on the flag, never both in one frame.
	if (!touch) {
		// Mouse-action due.

		bool fresh =  Input.GetMouseButtonDown (0);		bool held = Input.GetMouseButton (0);
		bool rels  =  Input.GetMouseButtonUp   (0);		Vector3 spos = Input.mousePosition;

		addInputs_ofOnePointer (actions, fresh, held, rels, spos, true);
	}

	if ( touch) {
		// Collect multi-touch array.

		int count = Mathf.Clamp (Input.touchCount, 0, 2);
		// At most two touches are read; touch counts above two are clamped and the extra touches
		// ignored.
		for (int ii = 0; ii < count; ii++) {

			Touch t = Input.touches [ii];

			bool  fresh =  t.phase == TouchPhase.Began;						// Novel 		     
			// Moved and Stationary both count as held, so a still finger keeps a control pressed.
			bool  held  = (t.phase == TouchPhase.Moved | 					// Hold-ish.
						   t.phase == TouchPhase.Stationary);
			// Canceled is treated as a release so a lost touch never leaves a control held.
			bool  rels  = (t.phase == TouchPhase.Ended | 					// Released.
						   t.phase == TouchPhase.Canceled);

			// Touch positions are 2D; the cast gives Z=0, which ScreenPointToRay accepts like a
			// mouse position.
			Vector3 spos = (Vector3) t.position;							// Subject to Z=0 always.

			addInputs_ofOnePointer (actions, fresh, held, rels, spos, false);
		}
	}
}

//-------------------------------------------------------------------------------

// Examine all possible Gui objects that pointer could be over.

private void addInputs_ofOnePointer (CarActions actions,  // Controls statements collector.
									bool down, bool hold, bool rels,
									Vector3 spos,
									bool isMouse) {		// Not touch-mode.
	// Every flag below is ORed with this, so two pointers on the same icon set it once and one
	// pointer can never clear another's press.
	bool casting = true;

	// A pointer with no phase of interest does no raycast at all.
	if (!down & !hold & !rels) return;

// Main GUI Icons.

	Ray  dray = guiCamera.ScreenPointToRay (spos);
	// Starts true while the chooser is already active, so a drag or drop continues after the
	// pointer leaves the hand icon.
	bool seekingHandEvent = gaim.chooser.isActive ();

	// The GUI layer is hit within a short distance only; the gismo cast below uses 10.
	rayGui.cast (dray, 2.0f, LayerMasks.onlyGui);
	if (rayGui.hit) {
		bool isA =   rayGui.c.CompareTag ("IconA");
		bool isN =   rayGui.c.CompareTag ("IconN");
		bool isL =   rayGui.c.CompareTag ("IconL");
		bool isR =   rayGui.c.CompareTag ("IconR");
		bool isC =   rayGui.c.CompareTag ("IconC");
		bool isD =   rayGui.c.CompareTag ("IconD");
		bool isE =   rayGui.c.CompareTag ("IconE");
		bool isT =   rayGui.c.CompareTag ("IconT");
		bool isV =   rayGui.c.CompareTag ("IconV");
		bool isNav1  = rayGui.c.CompareTag ("IconNav1");
		bool isNav2  = rayGui.c.CompareTag ("IconNav2");
		bool isDial  = rayGui.c.CompareTag ("IconDial");
		bool isHand  = rayGui.c.CompareTag ("IconHand");
		bool isLeft  = rayGui.c.CompareTag ("IconLeft");
		bool isRight = rayGui.c.CompareTag ("IconRight");
		bool isUp    = rayGui.c.CompareTag ("IconUp");
		bool isDn    = rayGui.c.CompareTag ("IconDown");
		bool isHeart = rayGui.c.CompareTag ("IconHeart");
		bool isTop   = rayGui.c.CompareTag ("IconTop");
		bool isPause = rayGui.c.CompareTag ("IconP");
		bool isA1    = rayGui.c.CompareTag ("Icon1");
		bool isA2    = rayGui.c.CompareTag ("Icon2");
		bool isA3    = rayGui.c.CompareTag ("Icon3");
		bool isSboxH = rayGui.c.CompareTag ("SteerBoxH");
		bool isSboxV = rayGui.c.CompareTag ("SteerBoxV");

		// Send main GUI icon typing.

		if (down) {
			// Control clusters
			if (isC)    actions.keyC.down    |= casting;
			if (isD)    actions.keyD.down    |= casting;
			if (isE)    actions.keyE.down    |= casting;
			if (isN)    actions.keyN.down    |= casting;
			if (isT)    actions.keyT.down    |= casting;
			if (isV)    actions.keyV.down    |= casting;
			if (isA)    actions.keyA.down    |= casting;
			if (isL)    actions.keyL.down    |= casting;
			if (isR)    actions.keyR.down    |= casting;
			if (isLeft) actions.arrowL.down  |= casting;
			if (isRight)actions.arrowR.down  |= casting;
			if (isUp)   actions.arrowU.down  |= casting;
			if (isDn)   actions.arrowD.down  |= casting;
			if (isHeart)actions.keyEsc.down  |= casting;
			if (isTop)  actions.keyTop.down  |= casting;
			if (isPause)actions.keyPause.down|= casting;
			if (isA1)   actions.keyA1.down   |= casting;
			if (isA2)   actions.keyA2.down   |= casting;
			if (isA3)   actions.keyA3.down   |= casting;
			// Navigation pass-thru for stacked list.
			if (isNav1) {actions.nav1.down   |= casting; actions.nav1.spos = spos;}
			if (isNav2) {actions.nav2.down   |= casting; actions.nav2.spos = spos;}
			// Steering pass-thru for 2-finger stick.
			if (isSboxH){actions.sboxH.down  |= casting; actions.sboxH.spos = spos;}
			if (isSboxV){actions.sboxV.down  |= casting; actions.sboxV.spos = spos;}
			// The Dial
			if (isDial) {
				bool inGoal   = gaim.goal.active;
				bool inCentre = CarMaster.caim.location == CarAimLoc.isMe;
				// Only Home and Car selections open a dialog; any other selected object type
				// ignores the dial.
				if (ObjectMaster.selector.oi.otype == ObjectType.Home) gd.startDialog (ObjectType.Home, icons.dial.go, inGoal, inCentre);
				if (ObjectMaster.selector.oi.otype == ObjectType.Car ) gd.startDialog (ObjectType.Car,  icons.dial.go, inGoal, inCentre);
			}
			// Hand Pick
			if (isHand) seekingHandEvent = true;
		}

		// Arrow icons set .down while held, so the arrow highlights stay lit for the whole hold,
		// not just the press frame.
		if (hold) {
			// Control clusters
			if (isC)    actions.keyC.hold    |= casting;
			if (isD)    actions.keyD.hold    |= casting;
			if (isE)    actions.keyE.hold    |= casting;
			if (isN)    actions.keyN.hold    |= casting;
			if (isT)    actions.keyT.hold    |= casting;
			if (isV)    actions.keyV.hold    |= casting;
			if (isA)    actions.keyA.hold    |= casting;
			if (isL)    actions.keyL.hold    |= casting;
			if (isR)    actions.keyR.hold    |= casting;
			if (isLeft) actions.arrowL.down  |= casting;
			if (isRight)actions.arrowR.down  |= casting;
			if (isUp)   actions.arrowU.down  |= casting;
			if (isDn)   actions.arrowD.down  |= casting;
			// Navigation pass-thru for stacked list.
			if (isNav1) {actions.nav1.hold   |= casting; actions.nav1.spos = spos;}
			if (isNav2) {actions.nav2.hold   |= casting; actions.nav2.spos = spos;}
			// Steering pass-thru for 2-finger stick.
			if (isSboxH){actions.sboxH.hold  |= casting; actions.sboxH.spos = spos;}
			if (isSboxV){actions.sboxV.hold  |= casting; actions.sboxV.spos = spos;}
		}

		// Only the V icon reports a release; other icons never get .up from the GUI.
		if (rels) {
			// Clutch release toggles.
			if (isV)    actions.keyV.up      |= casting;
		}
	}

// Hand code.

	if (seekingHandEvent) {										// Raytrace, because...
		// This is the default when the gismo cast misses, so every hand event always gets a
		// non-null target.
		GismoInfo gi = gaim.chooser.gismoClear;					// (zero indexed) = done.
		rayGismo.cast (dray, 10.0f, LayerMasks.onlyGismo);
		if (rayGismo.hit)
			 gi = rayGismo.c.gameObject.GetComponent <GismoInfo> ();
		
		// More than one of these can fire in one call; Apply always runs last, after Pick, Drag or
		// Drop.
		if (down) onHandEvent (HandEvent.Pick,  gi, spos);		// Make it be pulled out.
		if (hold) onHandEvent (HandEvent.Drag,  gi, spos);		// Show dragging status.
		if (rels) onHandEvent (HandEvent.Drop,  gi, spos);		// Usually stay here.
		            onHandEvent (HandEvent.Apply, gi, spos);	// Show white matches.
	}
}

//-------------------------------------------------------------------------------

// Hand event handler.

private void onHandEvent (HandEvent he, GismoInfo gi, Vector3 spos) {
	if (he == HandEvent.Pick) {
		gaim.chooser.setHandEvent (HandEvent.Pick, gi);		// Do it to it.
		icons.hand.sym.enabled = false;						// Inactivate normal symbol.
		icons.ghand.sym.enabled =  true;					// Go activate ghost symbol.
		// Saved at pick time so Drop can return the ghost to exactly where it started.
		icons.ghand.home = icons.ghand.go.transform.localPosition;	// Remember ghost home.
	}
	if (he == HandEvent.Drag) {
		gaim.chooser.setHandEvent (HandEvent.Drag, gi);

		// Maps screen height to 10 local units around the centre; e.g. on 1920x1080 a touch at
		// (1500, 540) gives x = 540*10/1080 = 5, y = 0.
		float mux = 10.0f / Screen.height;						// Screen pixels to local units.
		float xx  = (spos.x - Screen.width  * 0.5f) * mux;
		float yy  = (spos.y - Screen.height * 0.5f) * mux;
		// Depth is kept from home so the ghost stays in the GUI plane while dragged.
		float zz  = icons.ghand.home.z;

		icons.ghand.go.transform.localPosition = new Vector3 (xx, yy, zz);
	}
	if (he == HandEvent.Drop) {
		gaim.chooser.setHandEvent (HandEvent.Drop, gi);		// Do it to it.
		icons.hand.sym.enabled = true;						// Activate normal symbol.
		icons.ghand.sym.enabled =  false;					// Go kill ghost symbol.
		// The ghost hand returns to the position saved at Pick.
		icons.ghand.go.transform.localPosition = icons.ghand.home;
	}
	if (he == HandEvent.Apply) {
		gaim.chooser.applyEvents();
	}
}

//-------------------------------------------------------------------------------
	
// All follow up image animations.

private void updateIcons (CarActions ca, CarControl cc) {
	// Sequence of operations:
	//   Dim symbols,
	//   Bright symbols,
	//   Rings highlight.

	// Show main icons.

	Color alpha  = new Color (1.0f, 1.0f, 1.0f, 0.4f);
	// Arrow sprites are dimmed to 40% alpha when idle and fully opaque while pressed.
	Color opaque = new Color (1.0f, 1.0f, 1.0f, 1.0f);

	sprites.arrowLt.color = ca.arrowL.down ? opaque : alpha;
	sprites.arrowRt.color = ca.arrowR.down ? opaque : alpha;
	sprites.arrowUp.color = ca.arrowU.down ? opaque : alpha;
	sprites.arrowDn.color = ca.arrowD.down ? opaque : alpha;


	// Show button rings.

	sprites.ringC.enabled = ca.keyC.hold;
	sprites.ringD.enabled = ca.keyD.hold;
	// Rings E, A and L also stay lit from car state, so they show even with no press.
	sprites.ringE.enabled = ca.keyE.hold || cc.devs.engine.isOn;
	sprites.ringN.enabled = ca.keyN.hold;
	sprites.ringT.enabled = ca.keyT.hold;
	sprites.ringV.enabled = ca.keyV.hold;
	sprites.ringA.enabled = ca.keyA.hold || cc.devs.autoCruise;
	sprites.ringL.enabled = ca.keyL.hold || cc.devs.lights.headLightOn;
	sprites.ringR.enabled = ca.keyR.hold;
	sprites.ringLt.enabled= ca.arrowL.down;
	sprites.ringRt.enabled= ca.arrowR.down;
	sprites.ringUp.enabled= ca.arrowU.down;
	sprites.ringDn.enabled= ca.arrowD.down;
}

//-------------------------------------------------------------------------------

// Animated shows, in Goal Ring, of pointer action over GUI objects.

private void updateIconAimState (Car myCar) {
	// The enter and leave flags are cleared after being read, so each one triggers activate only
	// once.
	if (CarMaster.caim.enters) {
		CarMaster.caim.enters = false;
		gaim.goal.activate (1);
	}
	if (CarMaster.caim.leaves) {
		CarMaster.caim.leaves = false;
		gaim.goal.activate (0);
	}
	// Goal icons animate only while the goal is active.
	if (gaim.goal.active) gaim.goal.animateIcons ();
}

}}
