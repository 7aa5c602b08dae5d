using UnityEngine;

namespace TCar {
// ---------------------------------------
// An icon (child of Game/Icons); its sprite comes from its SpriteRenderer.
//

public class IconControl : MonoBehaviour {
	public int index;
	public Sprite sprite;

	public void init(int i) {
		index = i;
		sprite = GetComponent<SpriteRenderer>().sprite;
	}
}

// Order = the children of Game/Icons.
public enum IconType {
	None, Car, Home, Tree
}

// ---------------------------------------
}
