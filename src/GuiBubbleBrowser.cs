using UnityEngine;

namespace TCar { 
/// <summary>
/// Speech bubble of the dial dialog: shows one ChatPage, a text row per line; the rows carry
/// colliders on the Gui layer, so they can be tapped.
/// </summary>
[System.Serializable]
public class GuiBubbleBrowser {
	public  GameObject      go;					// Bubble root.
	public  TextMesh[]      rows;				// Text rows, top down.

public void show (bool on) {
	go.SetActive (on);
}

// Lines beyond the rows are not shown; rows beyond the lines are blank.

public void updateButtons (ChatPage page) {
	for (int ii = 0; ii < rows.Length; ii++)
		rows [ii].text = ii < page.text.Count ? page.text [ii] : string.Empty;
}

// Row index of a tapped collider, -1 when it is no row.

public int rowOf (Collider c) {
	for (int ii = 0; ii < rows.Length; ii++)
		if (rows [ii].gameObject == c.gameObject) return ii;
	return -1;
}

}}
