/*
 * Holds scene references to the control buttons, panels and displays; GuiMover.init hands these
 * objects to its slide tweens, which move them in and out on panel switches.
 */
using UnityEngine;

namespace TCar { 
[System.Serializable]
public class GuiItems {

	public GameObject   bonC;
	public GameObject   bonD;
	public GameObject   bonE;
	public GameObject   bonN;
	public GameObject   bonT;
	public GameObject   bonV;
	
	public GameObject   bonA;
	public GameObject   bonL;
	public GameObject   bonR;
	public GameObject   bonP;
	public GameObject   bon1;
	public GameObject   bon2;
	public GameObject   bon3;
	
	public GameObject   rose;
	public GameObject   heart;
	public GameObject   score;
	public GameObject   frames;
	
	public GameObject   hand;
	public GameObject   dialog;
}

}
