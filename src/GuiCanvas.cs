using UnityEngine;

namespace TCar { 
/// <summary>
/// Pause overlay: a plane showing the frame grabbed at pause and a plane that darkens over it.
/// </summary>
[System.Serializable]
public class GuiCanvas {
	public  Renderer        shotPlane;			// Shows the screenshot while pausing.
	public  Renderer        fadePlane;			// Darkens the screen while pausing.
	public  float           fadeTime = 0.5f;	// Seconds for a full fade.
	public  float           fadeAlpha = 0.6f;	// Darkness of the fade plane at the end.

	private Camera          mainCam;
	private float           fade;				// 0..1, fade progress.

public void init (Camera main) {
	mainCam = main;
	fadeReset ();
	showPlanes (0, 0);
}

//------------------------------------------------------------------------

public void setMainCam (int on) {
	mainCam.enabled = on == 1;
}

public void showPlanes (int shot, int fade) {
	shotPlane.enabled = shot == 1;
	fadePlane.enabled = fade == 1;
}

// Grab the frame: the screen's pixels onto a screen-size texture.

public void loadScreenShot () {
	Texture2D shot = new Texture2D (Screen.width, Screen.height);
	shot.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
	shot.Apply ();
	shotPlane.material.mainTexture = shot;
}

//------------------------------------------------------------------------

public void fadeReset () {
	fade = 0;
	setFadeColor ();
}

// Timing.dtime keeps running while time is stopped, so the fade advances while pausing.

public void fadeOut () {
	fade = Mathf.Clamp01 (fade + Timing.dtime / fadeTime);
	setFadeColor ();
}

public bool fadedOut () {
	return fade >= 1;
}

private void setFadeColor () {
	fadePlane.material.color = new Color (0, 0, 0, fade * fadeAlpha);
}

}}
