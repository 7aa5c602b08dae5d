/*
 * Draws the fuel gauge each frame: the needle angle follows tank fuel level, and the pump's scale
 * and colours are copied onto the sprites.
 */
using UnityEngine;

namespace TCar { 
[System.Serializable]
public class GuiFuelometer {

	public  GameObject          go;
	public  GameObject          needle;
	public  GameObject          pumpGob;
	public  SpriteRenderer      pumpRender;
	public  SpriteRenderer      blendRender;
	public  SpriteRenderer      needleRender;
    
public void updateToGui (CarControl cc) {
		float ff = cc.tank.fuel.level;
		// A level of 0.5 gives 130 - 40 = 90 degrees.
		float rr = 130 - ff * 80;

		Vector3 rot = needle.transform.localEulerAngles;
		needle.transform.localEulerAngles = new Vector3 (rot.x, rot.y, rr);

		// Animate water spout...

		pumpGob.transform.localScale = cc.tank.pump.gscale;

		// ...start and end of nozzle flow.
		pumpRender.color  = cc.tank.pump.gcolor;
		needleRender.color= cc.tank.pump.ncolor;
	}
}

}
