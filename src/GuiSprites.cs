/*
 * Holds the control pad renderers that GuiController.updateIcons restyles each frame, plus a set
 * of sprite assets.
 */
using UnityEngine;

namespace TCar { 
[System.Serializable]
public class GuiSprites {

	/// <summary>
	/// Drawn fully opaque while the matching arrow is down, otherwise at 0.4 alpha.
	/// </summary>
	public SpriteRenderer arrowLt;
	public SpriteRenderer arrowRt;
	public SpriteRenderer arrowUp;
	public SpriteRenderer arrowDn;
	
	/// <summary>
	/// Enabled while the key is held; A, L and E also stay lit for cruise, headlights and a running
	/// engine.
	/// </summary>
	public SpriteRenderer ringA;
	public SpriteRenderer ringN;
	public SpriteRenderer ringL;
	public SpriteRenderer ringR;
	
	public SpriteRenderer ringC;
	public SpriteRenderer ringD;
	public SpriteRenderer ringE;
	public SpriteRenderer ringT;
	public SpriteRenderer ringV;
	
	public SpriteRenderer ringLt;
	public SpriteRenderer ringRt;
	public SpriteRenderer ringUp;
	public SpriteRenderer ringDn;
	
	public Sprite       spriteNone;
	public Sprite       spriteHome;
	public Sprite       spriteTree;
	public Sprite       spriteBustop;
	public Sprite       spriteGastat;
	public Sprite       spriteSchool;
	public Sprite       spriteCar;
	public Sprite       spriteHomeGlow;
	public Sprite       spriteTreeGlow;
	public Sprite       spriteCarGlow;
	public Sprite       spriteWheel;
}

}
