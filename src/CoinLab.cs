/*
 * Holds three preset coin controls found under a Lab child of the given GameObject and returns one
 * by CoinType or at random. init must run before getCoin, because the fields stay unset until load
 * fills them.
 */
using UnityEngine;

namespace TCar {
// --------------------------------------

[System.Serializable]
public class CoinLab {
	public CoinControl coin02;
	public CoinControl coin03;
	public CoinControl coin05;

	private Transform  lab;

	public void init(GameObject go) {
		lab = go.transform.Find("Lab");
		load(ref coin02, "Coin021");
		load(ref coin03, "Coin031");
		load(ref coin05, "Coin051");
	}

	private void load(ref CoinControl cc, string nameGo) {
		cc = lab.Find(nameGo).gameObject.GetComponent<CoinControl>();
		cc.init(-1);
	}

	public CoinControl getCoin(CoinType type) {
		CoinControl cc = null;
		if (type == CoinType.Copper) { cc = coin02; }
		if (type == CoinType.Silver) { cc = coin03; }
		if (type == CoinType.Golden) { cc = coin05; }
		return cc;
	}

	public CoinControl getAnyCoin() {
		return getCoin(anyType());
	}

	private CoinType anyType() {
		// The int overload of Random.Range excludes its upper bound, so k is 1, 2 or 3, each with
		// chance one third.
		int k = Random.Range(1,4);
		if (k == 1) { return CoinType.Golden; }		// one of Three
		if (k == 2) { return CoinType.Silver; }		// one of Three
		if (k == 3) { return CoinType.Copper; }		// one of Three
		return CoinType.None;
	}
}

// --------------------------------------
}
