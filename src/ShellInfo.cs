using UnityEngine;

namespace TCar {
// ---------------------------------------
// A shell (child of SceneStatic/Shells); a dynamic shell follows its target.
//

public class ShellInfo : MonoBehaviour {
	public int index;
	public bool dynamic;
	public Transform target;

	public void init(int i) {
		index = i;
	}

	public void alignTarget() {
		transform.position = target.position;
		transform.rotation = target.rotation;
	}
}

// Names = the shell objects' names, in child order.
public enum ShellType {
	Aim
}

// ---------------------------------------
}
