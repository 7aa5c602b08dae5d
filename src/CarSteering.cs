using UnityEngine;

namespace TCar {

// Gui component. Creates inputs for CarActions
public class CarSteering : MonoBehaviour {
    public SteerDevice device;
    /// <summary>
    /// Static, so every slide and wheel shares one pair of cameras; give() has to run before any
    /// toGuiPos call.
    /// </summary>
    public static Camera mainCam;
    public static Camera guiCam;
    public SteerSlides slides;
    public SteerWheel wheel;

    // Configure slides and wheel parameters
    public void init(float wrange1, float wscale1, float wappearTime){
       slides.init(this, "SceneDynamic/Cameras/GuiCam/SteerSlides");
       wheel.init(this, "SceneDynamic/SteerWheel", wrange1, wscale1, wappearTime);
    }

    // Store the main and gui camera references
    public void give(Camera mainCam, Camera guiCam){
       CarSteering.mainCam = mainCam;
       CarSteering.guiCam = guiCam;
    }

    // Convert 2d mobile screen coordinates to local 3d render coordinates
    public Vector3 toGuiPos(Vector3 spos){
       // Goes through viewport space so the screen point maps onto the gui camera whatever its
       // resolution.
       Vector3 s0 = mainCam.ScreenToViewportPoint(spos);
       // Places the point one unit in front of the gui camera.
       s0.z = 1f;
       return guiCam.ViewportToWorldPoint(s0);
    }
}

}
