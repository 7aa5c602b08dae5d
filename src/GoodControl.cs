/*
 * A pooled collectible good. init wires up its ball, icon and render helpers, and start copies a
 * template's settings and launches it. Each update billboards the ball toward the main camera,
 * spins the icon, wobbles the ball sprite and pushes the good down. A trigger touch by a car whose
 * taken flag is set is handled in Active: if CarMaster.collectGood accepts it, the good fades at
 * half alpha for 1.5 s and then becomes Free and inactive.
 */
using UnityEngine;

namespace TCar
{
	public class GoodControl : MonoBehaviour
	{
		public int index;

		public string label;

		public GoodGroup group;

		public GoodType type;

		public ItemControl item;

		public GoodState state;

		public bool touched;

		public float arot1;

		public float arot2;

		public float adrag;

		public float gravity;

		public float time;

		public float x;

		public GameObject go;

		public GoodBall ball;

		public GoodIcon icon;

		public GoodRender render;

		public void init(int i)
		{
			this.index = i;
			this.go = base.gameObject;
			this.ball.init(this);
			this.icon.init(this);
			this.render.init(this);
		}

		public void start(GoodControl gct, Vector3 iposition, Vector3 iforce)
		{
			this.label = gct.label;
			this.group = gct.group;
			this.type = gct.type;
			this.item = gct.item;
			this.arot1 = gct.arot1;
			this.arot2 = gct.arot2;
			this.adrag = gct.adrag;
			this.touched = false;
			this.render.reset();
			// Group must already be copied, because icon.customize activates the sides by this
			// good's group.
			this.ball.customize(gct.ball);
			this.icon.customize(gct.icon);
			this.setState(GoodState.Active, 0f, 1, 5f, 1f);
			this.go.transform.position = iposition;
			this.go.GetComponent<Rigidbody>().AddForce(iforce);
		}

		public void update(float dt)
		{
			this.process(dt);
			if (this.state == GoodState.Active && this.touched)
			{
				// Cleared before asking, so a rejected good needs a new trigger touch to be tried
				// again.
				this.touched = false;
				if (CarMaster.collectGood(this))
				{
					this.collected();
				}
			}
			if (this.state == GoodState.Fading && this.time <= 0f)
			{
				this.go.SetActive(false);
				this.setState(GoodState.Free, 0f, -1, 0f, 1f);
			}
		}

		private void collected()
		{
			Sounds.play(Sound.CoinPick01, Sound.CoinPick02, Sound.CoinPick03, Sound.CoinPick04, 1f, 5f);
			SparkMaster.spawnSparks(base.gameObject.transform.position);
			this.go.GetComponent<Rigidbody>().AddForce(0f, 3.5f, 0f);
			// An alpha of 0.5 makes GoodRender blink the good while it fades.
			this.setState(GoodState.Fading, 1.5f, 0, 5f, 0.5f);
		}

		private void process(float dt)
		{
			this.render.update();
			this.go.GetComponent<Rigidbody>().AddForce(0f, -this.gravity * dt, 0f);
			Vector3 position = GoodMaster.gm.mainCamera.transform.position;
			this.ball.go.transform.LookAt(position);
			// Spin eases toward 60 degrees per second at adrag per second.
			this.arot1 = Mathf.MoveTowards(this.arot1, 60f, this.adrag * dt);
			// The ball sprite rolls back and forth at up to 270 degrees per second, with a period
			// of about 15.7 s.
			this.arot2 = Mathf.Sin(this.x * 0.4f) * 270f;
			this.icon.go.transform.Rotate(0f, this.arot1 * dt, 0f);
			this.ball.st.gameObject.transform.Rotate(0f, 0f, this.arot2 * dt);
			this.x += dt;
			// time counts down in every state, but only Fading checks it.
			this.time -= dt;
		}

		public void setState(GoodState state, float time, int activate, float gravity, float alpha)
		{
			this.x = 0f;
			this.time = time;
			this.state = state;
			this.gravity = gravity;
			this.render.alpha = alpha;
			if (activate > 0)
			{
				this.go.SetActive(true);
			}
			if (activate < 0)
			{
				this.go.SetActive(false);
			}
		}

		public bool isLoadable()
		{
			// Only Items goods with an item attached count as loadable.
			return this.group == GoodGroup.Items & this.item != null;
		}

		private void OnTriggerEnter(Collider other)
		{
			CarControl cc = other.GetComponentInParent<CarControl>();
			if (cc != null)
			{
				this.touched |= cc.taken;
			}
		}

		private void OnCollisionEnter(Collision c)
		{
			if (this.state == GoodState.Active)
			{
				// Example: an impact speed of 2 gives a volume of 0.64, a bump pitch of 0.9 and a
				// boing pitch of 0.59.
				float volume = Mathf.Clamp01(c.relativeVelocity.magnitude * 0.32f);
				float pitchBump = 0.5f + Mathf.Clamp01(c.relativeVelocity.magnitude * 0.2f);
				float pitchBoing = 0.45f + Mathf.Clamp01(c.relativeVelocity.magnitude * 0.07f);
				// The parity of the index chooses which sound a good uses.
				if ((this.index & 1) == 0)
				{
					Sounds.play(Sound.BfxBoingUp01, volume, pitchBoing, 5f);
				}
				if ((this.index & 1) == 1)
				{
					Sounds.play(Sound.BfxBumpDamp01, volume, pitchBump, 5f);
				}
			}
		}
	}
}
