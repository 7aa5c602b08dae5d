using UnityEngine;

namespace TCar {
// ---------------------------------------
// A tree (child of Game/Trees)
//

public class TreeControl : MonoBehaviour {
	public int index;

	public void init(int i) {
		index = i;
	}
}

// Order = the children of Game/Trees.
public enum BloomType {
	Leaf, Blossom
}

// ---------------------------------------
}
