/*
 * Keeps the latest raycast result in fields, so a caller casts once and then reads hit and c.
 */
using UnityEngine;

namespace TCar { 
[System.Serializable]

public class GuiRaycaster {

	// Reference

	public RaycastHit     rayhit;
	
	// Member

	public bool           hit;
	public Collider       c;

    public void cast (Ray ray, float distance, int layerMask) {
		hit = Physics.Raycast (ray, out rayhit, distance, layerMask);
		// On a miss c is null.
		c = rayhit.collider;
	}
    
public void cast (Ray ray, float distance) {
		hit = Physics.Raycast (ray, out rayhit, distance);
		c = rayhit.collider;
	}
}

}
