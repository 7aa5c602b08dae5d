using UnityEngine;

namespace TCar { 
[System.Serializable]
public class GuiFrames {
	// FPS text object.
	
	public  TextMesh            frequency;

	// Members

	public  float               timeStamp;
	public  int                 count;

public void init () {
	timeStamp = Timing.ctime;		// Set baseline for initial sample.
	// Frames are counted per window of at least one second, and the count shows as FPS.
	count = 0;						// Nothing happened (yet) this period.
}

//--------------------------------------------------------------------------------

// Called every frame to update fps time.

public void updateTextFps () {
	count++;
	float now = Timing.ctime;		// Time since start of game.
	// Windows end on the next frame after a full second, so the shown FPS is the frame count of
	// that window.
	if (now - timeStamp >= 1.0f) {
		timeStamp = now;
		frequency.text = count.ToString ();
		count = 0;
	}
}

}}
