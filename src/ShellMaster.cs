/*
 * Loads the ShellInfo of each child under SceneStatic/Shells into a static list indexed by
 * ShellType. Each frame while activ is true, it aligns every dynamic shell that has a target. init
 * leaves activ false, so updateFrame does nothing until something switches it on.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TCar {
// ---------------------------------------
// Shell Master
//

public class ShellMaster : MonoBehaviour {
	public ShellInfo[] shellInfos;
	public static List<ShellInfo> shells;
	public static bool activ;

	public static void init() {
		Transform root = ObjectLoader.findTransform("SceneStatic/Shells");
		loadList(root);
		activ = false;
	}

	public static ShellInfo getShell(ShellType st) {
		return shells[(int)st];
	}

	// *** *** *** ***

	// At each frame
	public static void updateFrame() {
		if (activ) { updateTransforms(); }
	}

	private static void updateTransforms() {
		for (int k = 0; k < shells.Count; k++) {
			ShellInfo shell = shells[k];
			if (shell.dynamic & shell.target != null) { shell.alignTarget(); }
		}
	}

	// *** *** *** ***

	private static void loadList(Transform root) {
		shells = new List<ShellInfo>();
		// Each shell gets its list position, so children without a ShellInfo are skipped, and the
		// name check compares against that position.
		foreach (Transform shellTf in root) { shellAdd(shells.Count, shellTf.GetComponent<ShellInfo>()); }
		// The root itself must carry a ShellMaster, which receives a copy of the list as an array.
		root.gameObject.GetComponent<ShellMaster>().shellInfos = shells.ToArray();
	}

	private static void shellAdd(int i, ShellInfo shell) {
		if (shell != null) {
			shell.init(i);
			shells.Add(shell);
			string shellName = shell.name;
			// For example, the shell at position 2 must be named like the ShellType member with
			// value 2. If no member has that value, GetName returns null and the mismatch is
			// logged.
			string typeName = System.Enum.GetName(typeof(ShellType), i);
			if (shellName != typeName) { Debug.LogError("ShellMaster: Differing Names (shell, shellType): " + shellName + ", " + typeName); }
		}
	}
}

// ---------------------------------------
}
