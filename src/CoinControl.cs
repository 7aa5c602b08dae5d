/*
 * A pooled coin. init caches the child renderers once, and start copies its value and looks from a
 * template coin and launches it. Each update spins the coin, pushes it down, blinks it when its
 * charge is empty, and moves it from Active to Fading to Free. processActive measures the distance
 * to a source object to decide whether the charge fills or drains, and starts fading when the coin
 * is out of range with no charge. A trigger touch by a car whose taken flag is set marks the coin
 * collected, and update then awards its points.
 */
using System;
using UnityEngine;

namespace TCar
{
	public class CoinControl : MonoBehaviour
	{
		public int index;

		public float value;

		public CoinType type;

		public CoinState state;

		public float aspeed;

		public bool charged;

		public bool survives;

		public float charge;

		public float capacity;

		public bool collected;

		public int frame;

		public float time;

		public float x;

		public float gravity;

		public GameObject go;

		public GameObject goi;

		public MeshRenderer fore;

		public MeshRenderer ring;

		public MeshRenderer back;

		public void init(int i)
		{
			this.index = i;
			this.go = base.gameObject;
			this.goi = this.go.transform.Find("item").gameObject;
			this.fore = this.goi.transform.Find("fore").gameObject.GetComponent<MeshRenderer>();
			this.ring = this.goi.transform.Find("ring").gameObject.GetComponent<MeshRenderer>();
			this.back = this.goi.transform.Find("back").gameObject.GetComponent<MeshRenderer>();
		}

		public void start(CoinControl ct, Vector3 startPos, Vector3 startImpulse)
		{
			this.type = ct.type;
			this.value = ct.value;
			this.fore.material = ct.fore.material;
			this.ring.material = ct.ring.material;
			this.back.material = ct.back.material;
			this.aspeed = ct.aspeed;
			// Charge and capacity both start at startCharge, so a new coin begins fully charged.
			this.charge = CoinPool.cp.startCharge;
			this.capacity = CoinPool.cp.startCharge;
			this.charged = true;
			this.survives = true;
			this.collected = false;
			this.frame = 0;
			// Activate 1 turns the object on, with a downward force of 5 per second.
			this.setState(CoinState.Active, 0f, 1, 5f);
			this.go.transform.position = startPos;
			this.go.GetComponent<Rigidbody>().AddForce(startImpulse);
		}

		public void update(float dt)
		{
			this.process(dt);
			if (this.state == CoinState.Active)
			{
				// Fills while in charge range and drains otherwise, clamped to 0..capacity; with a
				// capacity of 3, a coin left out of range empties in 3 seconds.
				this.charge = Mathf.Clamp((!this.charged) ? (this.charge - dt) : (this.charge + dt), 0f, this.capacity);
				// The award happens only in Active, and the switch to Fading below keeps it from
				// repeating on later frames.
				if (this.collected)
				{
					Sounds.play(Sound.CoinPick01, Sound.CoinPick02, Sound.CoinPick03, Sound.CoinPick04, 1f, 5f);
					Scoring.awardPrize(PrizeSpace.InWorld, base.gameObject, (int)this.value);
					SparkMaster.spawnSparks(base.gameObject.transform.position);
					GuiMessager.setText(GTextArea.Header, 1.5f, "Collected " + this.value + " Points !");
					this.go.GetComponent<Rigidbody>().AddForce(0f, 3.5f, 0f);
					// A random spin of 540 to 1080 degrees per second.
					this.aspeed = UnityEngine.Random.Range(1.5f, 3f) * 360f;
					this.setState(CoinState.Fading, 1.5f, 0, 5f);
				}
			}
			if (this.state == CoinState.Fading)
			{
				// The fade curve starts at 1 and falls below 0.75 about 1.09 s into fading; from
				// then on the zero charge makes process blink the coin.
				float fade = Mathf.Clamp01(Mathf.Cos(this.x * Mathf.PI / 3f) * 1.8f);
				if (fade < 0.75f)
				{
					this.charge = 0f;
				}
				this.time -= dt;
				this.x += dt;
				// After 1.5 s the coin goes to Free and its object is turned off, ready for reuse.
				if (this.time < 0f)
				{
					this.setState(CoinState.Free, 0f, -1, 0f);
				}
			}
		}

		public void processActive(GameObject source)
		{
			if (this.state == CoinState.Active)
			{
				float distance = Vector3.Distance(source.transform.position, this.go.transform.position);
				this.charged = (distance <= CoinPool.cp.rangeCharge);
				this.survives = (distance <= CoinPool.cp.rangeSurvive);
				// A coin outside the survive range whose charge has run out starts fading without
				// being collected.
				if (!this.survives && this.charge <= 0f)
				{
					this.setState(CoinState.Fading, 1.5f, 0, 5f);
				}
			}
		}

		private void process(float dt)
		{
			// Because of the short-circuit, the frame counter only advances while charge is zero,
			// so the renderers then toggle on alternate frames.
			bool visible = this.charge != 0f || (this.frame++ & 1) == 1;
			this.fore.enabled = visible;
			this.ring.enabled = visible;
			this.back.enabled = visible;
			this.goi.transform.Rotate(0f, this.aspeed * dt, 0f);
			// Gravity is scaled by dt and applied as a force each update.
			this.go.GetComponent<Rigidbody>().AddForce(0f, -this.gravity * dt, 0f);
		}

		/// <summary>
		/// Positive activate turns the object on, negative turns it off, and 0 leaves it as it is;
		/// x restarts the fade curve.
		/// </summary>
		public void setState(CoinState state, float time, int activate, float gravity)
		{
			this.state = state;
			this.time = time;
			this.gravity = gravity;
			this.x = 0f;
			if (activate > 0)
			{
				this.go.SetActive(true);
			}
			if (activate < 0)
			{
				this.go.SetActive(false);
			}
		}

		private void OnTriggerEnter(Collider other)
		{
			CarControl cc = other.GetComponentInParent<CarControl>();
			if (cc != null)
			{
				// OR-ing keeps a touch recorded until update handles it.
				this.collected |= cc.taken;
			}
		}

		private void OnCollisionEnter(Collision c)
		{
			Sounds.play(CoinMaster.cm.pings, 0.6f, 1f, 3f);
		}
	}
}
