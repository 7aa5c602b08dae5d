using UnityEngine;

namespace TCar { 
[System.Serializable]
public class GuiHealth {
	// References

	public  SpriteRenderer           heartGearR1;	// To broadcast health
	public  SpriteRenderer           heartGearR2;	// To broadcast health
	public  SpriteRenderer           heartBodyR1;	// To broadcast health
	public  SpriteRenderer           heartBodyR2;	// To broadcast health
    
/// <summary>
/// Copies the gear and body heart colours from the car's health state each frame.
/// </summary>
public void updateToGui (CarControl cc) {
		heartGearR1.color = cc.health.gear.color1;
		heartGearR2.color = cc.health.gear.color2;
		heartBodyR1.color = cc.health.body.color1;
		heartBodyR2.color = cc.health.body.color2;
	}
}

}
