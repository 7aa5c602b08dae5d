/*
 * Tracks which object the player has selected as aim and mirrors that choice on the GUI dial and
 * text areas. ObjectMaster is a static front: init stores the GUI controllers and prepares the
 * spool and the selector, and after that the select and lock methods route through the selector
 * and GuiAiming. ObjectSelector holds the current aim and swaps in the player's own car when the
 * aim is null or is that car. ObjectSpool fetches three fixed ObjectInfo entries from the scene.
 */
using UnityEngine;

namespace TCar {
// ---------------------------------------
// ObjectMaster
//

public class ObjectMaster {
	/// <summary>
	/// Every aim selection made through ObjectMaster sets this; nothing in this class clears it
	/// after init.
	/// </summary>
	public static bool			reaimed;

	private static GuiController gc;
	private static GuiAiming    gaim;

	public static ObjectSpool spool = new ObjectSpool();
	public static ObjectSelector selector = new ObjectSelector();

	public static void init(GuiController gcon, GuiAiming gaiming) {
		gc = gcon;
		gaim = gaiming;
		reaimed = false;
		spool.init();
		selector.init(gc);
	}

	// Texts Displaying Dial and Driver

	public static void updateCurNames(int iCarAim, string name) {
		// Mode 1 updates the car name and shows it in the header for one second; mode 2 updates
		// only the aim name. The footers are refreshed whatever the mode.
		if (iCarAim == 1) {
			GuiMessager.setText(GTextArea.Header, 1f, "Selected Car: " + name);
			selector.curCarName = name;
		}
		if (iCarAim == 2) {
			selector.curAimName = name;
		}
		selector.showCurNames();
	}

	// OI-Selection by sources as Keyboard, Mouse, Joystick, and DoubleTap

	public static void selectAimGi(GismoInfo gi) {
		reaimed = true;
		selector.selectAim(gi.oi,true);
	}

//	one core selection method
	public static void selectAimOi(ObjectInfo oi) {
		reaimed = true;
		selector.selectAim(oi,true);
	}

	// Lock on the aim, or signal when the aim is the own Car

	public static void lockOn(int mode) {
		// Locking onto your own car is refused: mode 1 only plays a gong, mode 2 plays it and
		// releases the lock, and other modes do nothing.
		if (!selector.isMyCar) {
			gaim.lockOnAim();
		} else {
			if (mode == 1) {									// Tap Header on/of
				Sounds.play(Sound.BfxGongAShort01,1f);
			}
			if (mode == 2)		// DblTap Key Space, Capslock, Header
			{
				Sounds.play(Sound.BfxGongAShort01,1f);
				gaim.lockOff();
			}
		}
	}

	public static void lockOff() {
		gaim.lockOff();
	}

	// Access to current aim's GameObject
	public static ObjectInfo getMyAimInfo() {
		return selector.oi;
	}
}


// ---------------------------------------
// Object Selector
//

public class ObjectSelector {
	public ObjectInfo oi;
	public bool isMyCar;
	public string curCarName = string.Empty;
	public string curAimName = string.Empty;

	private GuiController gc;

	public void init(GuiController gc) {
		this.gc = gc;
		isMyCar = false;
	}

	public void selectAim(ObjectInfo oi, bool show) {
		// A null aim counts as the own car; the single | evaluates both sides, so
		// CarMaster.isMyCar also receives the null.
		isMyCar = oi == null | CarMaster.isMyCar(oi);
		if (oi == null) { Debug.LogWarning("ObjectMaster.selector.selectAim() oi = null"); }

		Sprite s1;
		Sprite s2;

		if (!isMyCar) {
			this.oi = oi;
			findObjectSprites(oi, out s1, out s2);
		} else {
			// The stored aim becomes the own car, and both dial symbols show the wheel sprite.
			this.oi = CarMaster.getMyCarInfo();
			s1 = gc.sprites.spriteWheel;
			s2 = gc.sprites.spriteWheel;
		}

		gc.icons.dial.sym1.sprite = s1;
		gc.icons.dial.sym2.sprite = s2;
		gc.icons.dial.symG1.transform.rotation = Quaternion.identity;
		gc.icons.dial.symG2.transform.rotation = Quaternion.identity;

		// The header text uses the oi passed in, not this.oi, so a null aim updates the dial but
		// shows no text.
		if (show) { selectShowOi(oi); }
	}

	private void selectShowOi(ObjectInfo oi) {
		if (oi != null) {
			string s = "Selected " + (isMyCar ? "Car: " : "Target: ") + oi.label;
			GuiMessager.setText(GTextArea.Header, 2f, s);
		}
	}

	private void findObjectSprites(ObjectInfo oi, out Sprite sp1, out Sprite sp2) {
		// A null oi is treated as ObjectType.None and falls to the default case, which gives
		// spriteNone for both symbols. Bus stops, gas stations and schools have no glow sprite.
		ObjectType  t = oi != null ? oi.otype : ObjectType.None;
		switch (t) {
		  case ObjectType.Car:
		  { sp1 = gc.sprites.spriteCar;
		    sp2 = gc.sprites.spriteCarGlow;
		    break; }
		  case ObjectType.Home:
		  { sp1 = gc.sprites.spriteHome;
		    sp2 = gc.sprites.spriteHomeGlow;
		    break; }
		  case ObjectType.LeafTree:
		  { sp1 = gc.sprites.spriteTree;
		    sp2 = gc.sprites.spriteTreeGlow;
		    break; }
		  case ObjectType.BusStop:
		  { sp1 = gc.sprites.spriteBustop;
		    sp2 = gc.sprites.spriteNone;
		    break; }
		  case ObjectType.GasStation:
		  { sp1 = gc.sprites.spriteGastat;
		    sp2 = gc.sprites.spriteNone;
		    break; }
		  case ObjectType.School:
		  { sp1 = gc.sprites.spriteSchool;
		    sp2 = gc.sprites.spriteNone;
		    break; }
		  default:
		  { sp1 = gc.sprites.spriteNone;
		    sp2 = gc.sprites.spriteNone;
		    break; }
		}
    }

    public void showCurNames() {
		string s1 = string.Empty;
		// If curCarName is Taxi the footer reads * Taxi *; an empty name writes an empty string
		// and so clears its footer.
		if (curCarName != string.Empty) { s1 = s1 + "* " + curCarName + " *"; }
		string s2 = string.Empty;
		if (curAimName != string.Empty) { s2 = s2 + "> " + curAimName + " <"; }

		GuiMessager.setText(GTextArea.Footer2, -1f, s1);
		GuiMessager.setText(GTextArea.Footer1, -1f, s2);
    }

    private ObjectInfo getObjectInfo(Collider c) {
		GameObject go = c.gameObject;
		// Searches the collider's own GameObject first, then its parents, for the first
		// ObjectInfo.
		return go.GetComponentInParent<ObjectInfo>();
	} 

    private void delog(int m) {  // For debugging when needed
		string s = "ObjectMaster.selectObjectDoubleTap() DoubleClick registered... ";
		if (m == 11) { Debug.Log(s + "on 'Something'"); }
		if (m == 12) { Debug.Log(s + "on the Same Object!"); }
		if (m == 13) { Debug.Log(s + "on 'Nothing'"); }
	}

}

// ---------------------------------------

public class ObjectSpool {
	public ObjectInfo oiCarMe;
	public ObjectInfo oiHome00;
	public ObjectInfo oiTree00;

	public void init() {
		oiCarMe = GameObject.Find("SceneStatic/ObjectSpool/CarMe").GetComponent<ObjectInfo>();
		oiHome00 = GameObject.Find("SceneStatic/ObjectSpool/Home00").GetComponent<ObjectInfo>();
		oiTree00 = GameObject.Find("SceneStatic/ObjectSpool/Tree00").GetComponent<ObjectInfo>();
	}
}

// ---------------------------------------
}
