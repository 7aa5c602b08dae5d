/*
 * Collects the TreeControl of each child under Game/Trees into a static list indexed by BloomType,
 * numbering only children that carry one. It then copies the list to the treeCons array of the
 * TreeMaster on that root, which must be present.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TCar {
// ---------------------------------------
// TreeMaster
//

public class TreeMaster : MonoBehaviour {
	public TreeControl[] treeCons;
	public static List<TreeControl> trees;

	public static void init() {
		Transform root = ObjectLoader.findTransform("Game/Trees");
		loadList(root);
	}

	public static TreeControl getTree(BloomType tt) {
		return trees[(int)tt];
	}

	// *** *** *** ***

	private static void loadList(Transform root) {
		trees = new List<TreeControl>();
		int i = 0;
		foreach (Transform child in root) {
			TreeControl tcon = child.GetComponent<TreeControl>();
			if (tcon != null) { tcon.init(i); trees.Add(tcon); i++; }
		}
		root.gameObject.GetComponent<TreeMaster>().treeCons = trees.ToArray();
	}
}

// ---------------------------------------
}
