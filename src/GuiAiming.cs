using UnityEngine;

namespace TCar {
/// <summary>
/// Aims at the object ahead of the own car until the aim is locked; holds the hand tool (chooser),
/// the pointer and the goal ring.
/// </summary>
public class GuiAiming : MonoBehaviour {
	public  GuiChooser      chooser = new GuiChooser ();	// Hand tool over the gismo icons.
	public  GuiPointer      pointer = new GuiPointer ();	// Aimer tablet pointer.
	public  GuiGoal         goal    = new GuiGoal ();		// Goal ring on the dial.
	public  float           range   = 30.0f;				// How far ahead the aim reaches.

	public  bool            locked;							// Aim stays until unlocked.

	private ObjectInfo      shown;							// Aim named in the footer.
	private GuiRaycaster    rayAim  = new GuiRaycaster ();

public void init (GuiController gc) {
	locked = false;
	chooser.init (gc);
	goal.init (gc);
}

//------------------------------------------------------------------------

// Which thing are we pointing at: while not locked, the object ahead becomes the aim.

public void updateFrame () {
	if (!locked) {
		Transform t = CarMaster.getMyCar ().cc.gob.transform;
		// Starts in front of the own car, so the car never aims at itself.
		Ray ray = new Ray (t.position + t.up * 0.5f + t.forward * CarMaster.getMyCarInfo ().radius, t.forward);
		rayAim.cast (ray, range, LayerMasks.anySelectables);
		if (rayAim.hit) {
			ObjectInfo oi = rayAim.c.GetComponentInParent <ObjectInfo> ();
			if (oi != null && oi != ObjectMaster.getMyAimInfo ())
				ObjectMaster.selectAimOi (oi);
		}
	}
	// Any new aim (ahead, T key, hand drop) is named in the aim footer.
	ObjectInfo aim = ObjectMaster.getMyAimInfo ();
	if (aim != shown) {
		shown = aim;
		ObjectMaster.updateCurNames (2, aim.label);
	}
}

//------------------------------------------------------------------------

public void lockOnAim () {
	locked = true;
	Sounds.play (Sound.FxLockOn10, 1f);
}

public void lockOff () {
	locked = false;
	Sounds.play (Sound.FxLockOff10, 1f);
}

}}
