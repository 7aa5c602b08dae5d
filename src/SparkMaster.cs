/*
 * Runs a fixed set of short-lived spark sprites. SparkMaster publishes itself as SparkMaster.sm in
 * Awake, and every static method goes through that instance. SparkCloud wraps each child
 * GameObject in a SparkItem, reuses the items in ring order when sparks are spawned, and uses the
 * static lives counter to know whether any spark needs updating. Each SparkItem drifts around its
 * spawn point, faces the main camera and fades in and out over 1.5 seconds.
 */
using UnityEngine;

namespace TCar {
// ------------------------------

/* *** *** * * * * * * * * * * * * * * * * ***
 * *** SparkMaster
 */
public class SparkMaster : MonoBehaviour {
	public Camera     mainCamera;
	public SparkCloud cloud;
	public bool       sparking;
	public bool       switchable;

	public static SparkMaster sm;

	void Awake() {
		sm = this;
	}

	public void init() {
		cloud.init(gameObject);
	}

	public static void updateFrame() {
		sm.cloud.updateFrame();
	}

	public static void spawnSparks(Vector3 wpos) {
		sm.cloud.spawnSparks(wpos, 8);
	}

	public static void setSparking(bool sparking) {     // For accessing from anywhere
    	// When switchable is false, calls are ignored and sparking keeps its current value.
    	if (sm.switchable) { sm.sparking = sparking; }
    }
}

// ------------------------------
// Spark Hearth
//

[System.Serializable]
public class SparkCloud { public int index; public float radius;
	public SparkItem[] sparks;

	public static int lives;

	public void init(GameObject sparksGo) { 
		index = 0;
		lives = 0;
		Transform tr = sparksGo.transform;
		sparks = new SparkItem[tr.childCount];
		for (int k = 0; k < tr.childCount; k++) { sparks[k] = new SparkItem(k,tr.GetChild(k).gameObject); }
    }

	public void spawnSparks(Vector3 wpos, int count) {
    	if (SparkMaster.sm.sparking) {
			while (count-- > 0) {
				sparks[index].spawn(wpos);
				// The index wraps around the ring. With 20 sparks, index 16 and count 8 use sparks
				// 16 to 19 and then 0 to 3, leaving index at 4 and reusing the oldest sparks even
				// if they are still alive.
				index = (index+1) % sparks.Length;
			}
    	}
	}

// for gameObject update()
	public void updateFrame() {		// at each frame, but process when 'alives'
		if (lives > 0) {
			// lives is cleared here and rebuilt by each SparkItem.update. Once every spark's time
			// is below zero, no update increments it, so later frames skip the loop until the next
			// spawn.
			lives = 0;
			for (int k = 0; k < sparks.Length; k++) { sparks[k].update(Timing.dtime); }
		}
	}
}

// ------------------------------
// Spark Item
//

[System.Serializable]
public class SparkItem { public int index;
	public GameObject    go;
	public GameObject    goc;
	public GameObject    gox;
	public GameObject    goy;
	public SpriteRenderer src;
	public SpriteRenderer srx;
	public SpriteRenderer sry;

	public Vector3    wpos;
	public Vector3    lpos;
	public Vector3    rota;
	public Vector3    rotv;
	public float      turn;
	public float      time;
	public float      x;

	public SparkItem(int i, GameObject go) { index = i; this.go = go;
		goc = go.transform.Find("c").gameObject;
		src = goc.GetComponent<SpriteRenderer>();
		gox = go.transform.Find("x").gameObject;
		srx = gox.GetComponent<SpriteRenderer>();
		goy = go.transform.Find("y").gameObject;
		sry = goy.GetComponent<SpriteRenderer>();
		set(Vector3.zero, Vector3.zero, Vector3.zero, 0f);
		activate(0);
	}

	public void set(Vector3 wpos, Vector3 rota, Vector3 rotv, float time) {
     	this.wpos = wpos;
		this.lpos = Vector3.zero;
		this.rota = rota;
		this.rotv = rotv;
		this.time = time;
		this.turn = Random.Range(-5f, 5f) * 360;
		this.x = 0;
	}
	
	public void spawn(Vector3 worldPos) {
		set(worldPos, Random.onUnitSphere * Mathf.PI, Random.onUnitSphere * Mathf.PI * 2, 1.5f);
		activate(1);
		SparkCloud.lives++;
	}

	public void update(float dt) {
		// Sparks that were never spawned start at time 0, so they run one pass that deactivates
		// them and drives time negative.
		if (time < 0) { return; }
		time -= dt;
		if (time <= 0) { activate(0); }

		const float pi23 = Mathf.PI * 2.0f / 3.0f;
		// x counts seconds since spawn. sin(x*2π/3) rises from 0 at x=0 to 1 at x=0.75 and falls
		// back to 0 at 1.5, so at x=0.75 opac is 1 and rad is 0.45.
		float opac = Mathf.Clamp01(Mathf.Sin(x*pi23) * 1.2f);
		float rad  = (0.05f) + Mathf.Clamp01(Mathf.Sin(x*pi23)) * 0.40f;

		lpos.x = Mathf.Sin(rota.x) * rad;
		lpos.y = Mathf.Sin(rota.y) * rad;
		lpos.z = Mathf.Sin(rota.z) * rad;
		rota += rotv * dt;

		go.transform.position = wpos + lpos;
		go.transform.LookAt(SparkMaster.sm.mainCamera.transform.position);

		srx.color = new Color(srx.color.r,srx.color.g,srx.color.b, opac);
		sry.color = new Color(sry.color.r,sry.color.g,sry.color.b, opac);

		x += dt;
		SparkCloud.lives++;
	}

	private void activate(int a) {
		go.SetActive(a > 0);
	}
}

// ------------------------------

}
