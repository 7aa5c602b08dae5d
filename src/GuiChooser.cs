using UnityEngine;

namespace TCar {
public enum HandEvent { Pick, Drag, Drop, Apply }

/// <summary>
/// The hand tool: picked from the hand icon, dragged over the gismo icons, dropped on one to aim
/// at its object and lock on.
/// </summary>
[System.Serializable]
public class GuiChooser {
	public  GuiGismo[]      gismos;				// Gismo icons of the aimer tablet.
	[HideInInspector] public GismoInfo gismoClear;	// Hand over no gismo (the clear icon).


	private bool            active;				// Between Pick and Drop.
	private GismoInfo       over;				// Gismo under the hand.
	private GismoInfo       over0;				// ...at the last apply.
	private GismoInfo       dropped;			// Drop waiting for apply.

public void init (GuiController gc) {
	gismoClear = gc.icons.gclear.go.GetComponent <GismoInfo> ();
	for (int ii = 0; ii < gismos.Length; ii++) {
		gismos [ii].info = gismos [ii].go.GetComponent <GismoInfo> ();
		gismos [ii].sym  = gismos [ii].go.GetComponent <SpriteRenderer> ();
	}
	active = false;
	over = gismoClear;
	over0 = gismoClear;
	dropped = null;
}

public bool isActive () {
	return active;
}

//------------------------------------------------------------------------

public void setHandEvent (HandEvent he, GismoInfo gi) {
	if (he == HandEvent.Pick) {
		active = true;
		Sounds.play (Sound.FxPickUp10, 1f);
	}
	if (he == HandEvent.Drop) {
		active = false;
		dropped = gi;
	}
	over = gi;
}

// Show white matches, then carry out a drop.

public void applyEvents () {
	Color lit = new Color (1.0f, 1.0f, 1.0f, 1.0f);		// Gismo under the hand.
	Color dim = new Color (1.0f, 1.0f, 1.0f, 0.5f);		// Other gismos.

	GismoInfo gi = active ? over : gismoClear;
	for (int ii = 0; ii < gismos.Length; ii++)
		gismos [ii].sym.color = gismos [ii].info == gi ? lit : dim;
	if (gi != over0 && gi != gismoClear) Sounds.play (Sound.FxSelectGismo10, 1f);
	over0 = gi;

	if (dropped != null) {
		if (dropped != gismoClear) {
			Sounds.play (Sound.FxDropDown10, 1f);
			ObjectMaster.selectAimGi (dropped);
			ObjectMaster.lockOn (2);
		}
		dropped = null;
	}
}

}

/// <summary>
/// One gismo icon; info and sym are taken from go at init.
/// </summary>
[System.Serializable]
public class GuiGismo {
	public  GameObject      go;
	[HideInInspector] public GismoInfo      info;
	[HideInInspector] public SpriteRenderer sym;
}

}
