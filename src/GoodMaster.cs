/*
 * Manages pickup goods. GoodMaster wires together a lab of preset good controls, a fixed pool of
 * clones made from the lab's template, and a router, and it passes each frame on to the pool.
 * Awake publishes the component as GoodMaster.gm, and init must come after it because the pool
 * reads its prefab through GoodMaster.gm.lab. GoodLab can also draw a random good type and maps
 * GoodType or ItemType values back to its presets.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TCar {
// -----------------------------------------------------------

/* *** *** * * * * * * * * * * * * * * * * ***
 * *** Good Master
 */
public class GoodMaster : MonoBehaviour {
	public Camera        mainCamera;
	public RoadMapper    mapper;
	public RoadRouter    router;
	public GoodLab       lab;
	public GoodPool      pool;

	public static GoodMaster gm;

	void Awake() {
		gm = this;
	}

	public void init() {
		// The lab must be set up first, because pool.init clones lab.template, which only lab.init
		// assigns.
		lab.init(gameObject);
		pool.init(gameObject);
		router.init(gameObject);
	}

    public void updateFrame() {
    	pool.updateFrame();
    }
}

// -----------------------------------------------------------

[System.Serializable]
public class GoodPool {
	public PoolItems<GoodControl> items;

	/// <summary>
	/// The constructor sets this, so it points at the most recently constructed GoodPool.
	/// </summary>
	public static GoodPool gp;

	public GoodPool() {
		gp = this;
	}

	/// <summary>
	/// This is the number of clones init creates; with the default of 32 they are named c001 to
	/// c032.
	/// </summary>
	public int size = 32;

	public void init(GameObject go) {
		items = new PoolItems<GoodControl>();
		items.init(go.transform.Find("Pool"));
		// Each clone is already inactive and marked Free before addOne receives it.
		for (int k = 0; k < size; k++) { items.addOne(createGood(k,GoodMaster.gm.lab.template.gameObject)); }
	}

	// At each frame
	public void updateFrame() {
		processGoods();
		cleanupGoods();
	}

	// ---------------------------------------------------

	private GoodControl createGood(int index, GameObject prefab) {
		GameObject  go = (GameObject)GameObject.Instantiate(prefab);
		// Names are one-based and padded to three digits, so index 0 becomes c001 and index 31
		// becomes c032.
		go.name = "c" + (index+1).ToString("000");
		go.transform.parent = items.transform;
		GoodControl c = go.GetComponent<GoodControl>();
		c.init(index);
		c.go.SetActive(false);
		c.state = GoodState.Free;
		return c;
	}

	// ---------------------------------------------------

	private void processGoods() {     // Process Used GoodControls: update or Free
		for (LinkedListNode<GoodControl> node = items.used.First; node != null; node = node.Next) {
			node.Value.update(Timing.dtime);
			// If a good's own update set its state to Free, it is handed back to the pool in the
			// same pass.
			if (node.Value.state == GoodState.Free) { items.freeOne(node.Value); }
		}
	}

	private void cleanupGoods() {
		// Advances items.node one node per frame. When the cursor is null it restarts at the head
		// and steps past it in the same call, so with used goods A, B, C it sits on B, C, null,
		// then B again.
		if (items.node == null) { items.node = items.used.First; }
		if (items.node != null) { items.node = items.node.Next; }
	}

}

// -----------------------------------------------------------

[System.Serializable]
public class GoodLab  {
	public GoodControl template;
	public GoodControl itemArmor;
	public GoodControl itemSword;
	public GoodControl itemWand;
	public GoodControl itemAxe;
	public GoodControl itemGold;
	public GoodControl itemHelmet;
	public GoodControl itemScroll;
	public GoodControl itemHeart;
	public GoodControl itemLamp;
	public GoodControl itemHat;
	public GoodControl itemShield;
	public GoodControl gemDiamond;
	public GoodControl gemStar5;

	private Transform  lab;

	public void init(GameObject go) {
		lab = go.transform.Find("Lab");
		load(ref template, "Template");
		load(ref itemArmor, "ItemArmor");
		load(ref itemSword, "ItemSword");
		load(ref itemWand, "ItemWand");
		load(ref itemAxe, "ItemAxe");
		load(ref itemGold, "ItemGold");
		load(ref itemHelmet, "ItemHelmet");
		load(ref itemScroll, "ItemScroll");
		load(ref itemHeart, "ItemHeart");
		load(ref itemLamp, "ItemLamp");
		load(ref itemHat, "ItemHat");
		load(ref itemShield, "ItemShield");
		load(ref gemDiamond, "GemDiamond");
		load(ref gemStar5, "GemStar5");
	}

	private void load(ref GoodControl gc, string nameGo) {
		// Each named child must exist under Lab, or Find returns null and the GetComponent call
		// fails. Presets get index -1, while pooled clones get 0 and up.
		gc = lab.Find(nameGo).gameObject.GetComponent<GoodControl>();
		gc.init(-1);
	}

	// ---------------------------------------------------

	public GoodControl getAnyGood() {
		return getGood(anyType());
	}

	private GoodType anyType() {
		// The draw has two stages: j picks items or gems with even odds, then k picks within that
		// group. Each of the eleven items therefore has chance 1/22 and each gem 1/4.
		int j = Random.Range(1,3);
		if (j == 1) {   // One of Two: Items
			int k = Random.Range(1,12);
			if (k == 1) { return GoodType.ItemArmor; }  	// one of Eleven
			if (k == 2) { return GoodType.ItemSword; }  	// one of Eleven
			if (k == 3) { return GoodType.ItemWand; }  	// one of Eleven
			if (k == 4) { return GoodType.ItemAxe; }  	// one of Eleven
			if (k == 5) { return GoodType.ItemGold; }  	// one of Eleven
			if (k == 6) { return GoodType.ItemHelmet; }  	// one of Eleven
			if (k == 7) { return GoodType.ItemScroll; }  	// one of Eleven
			if (k == 8) { return GoodType.ItemHeart; }  	// one of Eleven
			if (k == 9) { return GoodType.ItemLamp; }  	// one of Eleven
			if (k == 10) { return GoodType.ItemHat; }  	// one of Eleven
			if (k == 11) { return GoodType.ItemShield; }  	// one of Eleven
		}
		if (j == 2) {     // One of Two: Gems
			int k = Random.Range(1,3);
			if (k == 1) { return GoodType.GemDiamond; }	// one of Two
			if (k == 2) { return GoodType.GemStar5; } 	// one of Two
	    }
		return GoodType.None;
	}

	// ---------------------------------------------------

	public GoodControl getGood(GoodType gt) {
		// Template has no mapping, so GoodType.None or any type without a preset returns null.
		GoodControl gc = null;
		if (gt == GoodType.ItemArmor) { gc = itemArmor; }
		if (gt == GoodType.ItemSword) { gc = itemSword; }
		if (gt == GoodType.ItemWand) { gc = itemWand; }
		if (gt == GoodType.ItemAxe) { gc = itemAxe; }
		if (gt == GoodType.ItemGold) { gc = itemGold; }
		if (gt == GoodType.ItemHelmet) { gc = itemHelmet; }
		if (gt == GoodType.ItemScroll) { gc = itemScroll; }
		if (gt == GoodType.ItemHeart) { gc = itemHeart; }
		if (gt == GoodType.ItemLamp) { gc = itemLamp; }
		if (gt == GoodType.ItemHat) { gc = itemHat; }
		if (gt == GoodType.ItemShield) { gc = itemShield; }
		if (gt == GoodType.GemDiamond) { gc = gemDiamond; }
		if (gt == GoodType.GemStar5) { gc = gemStar5; }
		return gc;
	}

	/// <summary>
	/// Only the eleven item presets are covered here; ItemType.None and any other value return
	/// null, and gems cannot be reached.
	/// </summary>
	public GoodControl getGood(ItemType it) {
		if (it == ItemType.LightArmour) { return itemArmor; }
		if (it == ItemType.ShortSword) { return itemSword; }
		if (it == ItemType.MagicWand) { return itemWand; }
		if (it == ItemType.SmallAxe) { return itemAxe; }
		if (it == ItemType.GoldStone) { return itemGold; }
		if (it == ItemType.VikingHelmet) { return itemHelmet; }
		if (it == ItemType.MagicScroll) { return itemScroll; }
		if (it == ItemType.HeartStone) { return itemHeart; }
		if (it == ItemType.MagicLamp) { return itemLamp; }
		if (it == ItemType.WesternHat) { return itemHat; }
		if (it == ItemType.KnightShield) { return itemShield; }
		return null;
	}

}

// -----------------------------------------------------------
}
