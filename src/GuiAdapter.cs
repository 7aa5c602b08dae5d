using UnityEngine;

namespace TCar { 

/// <summary>
/// Shifts listed items horizontally so layouts drawn for 16:9 fit the current screen width.
/// </summary>
[System.Serializable]

public class GuiAdapter {

// Object graph.

	public GameObject[]	items;					// Array of items to adapt of type Gameobject.

//------------------------------------------------------------------------

public GuiAdapter () {
}

//-------------------------------------------------------------------------

public void itemsToScreenRatio () {
	// Adapt display surface width/height ratio to fit the graphic images,
	// which are drawn for 16:9, with a width-variance of 8.9.
	
	float aspect = (float) Screen.width / Screen.height;
	// Zero at 16:9; e.g. at 4:3, aspect = 1.333, space = 8.9*(1-0.75) = 2.225, pulling items
	// inward. Wider screens give a negative value and push them out.
	float space = 8.90f * (1.0f - aspect * 9 / 16);

	for (int ii = 0; ii < items.Length; ii++) {				// And move them over.
		Vector3 pos = items [ii].transform.localPosition;
		// Moves each item toward or away from the centre by its x sign; an item at x=0 stays.
		items [ii].transform.localPosition = new Vector3 (pos.x - System.Math.Sign (pos.x) * space, pos.y, pos.z);
	}
}

//------------------------------------------------------------------------
	
}}
