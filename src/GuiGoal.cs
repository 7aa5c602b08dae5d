using UnityEngine;

namespace TCar {
/// <summary>
/// Goal ring on the dial: shown while the own car is at its aim, the glow symbol turns meanwhile.
/// </summary>
[System.Serializable]
public class GuiGoal {
	public  bool            active;
	public  float           spin = 90.0f;		// Degrees per second of the glow symbol.

	private GuiIcon2        dial;

public void init (GuiController gc) {
	dial = gc.icons.dial;
	activate (0);
}

public void activate (int on) {
	active = on == 1;
	dial.ring1.SetActive (active);
	// The glow symbol turns back upright when the ring goes.
	if (!active) dial.symG2.transform.rotation = Quaternion.identity;
}

public void animateIcons () {
	dial.symG2.transform.Rotate (0, 0, -spin * Timing.dtime);
}

}}
