using UnityEngine;

namespace TCar { 
[System.Serializable]
public class GuiTachometer {
	
	public  GameObject          go;
	public  GameObject          needle;

	// Circular gauge, needle starts at 210° and sweeps 240° over a speed of 6.

public void updateInGui (CarControl ac) {

// An approximation of RPM gauge...

	float rpm = Mathf.Abs (ac.motion.fore.speed);
	// Speed 0 gives 210 degrees, speed 6 gives -30; e.g. 3 gives 90. Higher speeds are not clamped
	// and turn the needle further.
	float rr = 210 - rpm / 6 * 240;

	Vector3 rot = needle.transform.localEulerAngles;
	needle.transform.localEulerAngles = new Vector3 (rot.x, rot.y, rr);
    }
}

}
