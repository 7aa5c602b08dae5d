/*
 * Turns the player car's collisions into damage and crash sounds. Up to 8 contact points are
 * classified. The change in the velocity direction since the previous collision decides whether
 * body impacts (on the first three contacts) and gear impacts (on the first two) are scored. Both
 * components go to the car's applyDamage when either has a volume. init must run first to create
 * the components and contact slots.
 */
using UnityEngine;

namespace TCar
{
	public class DamageControl : MonoBehaviour
	{
		private Car car;

		private Vector3 velLast;

		private DamageContact[] contacts;

		public DamageComponent gear;

		public DamageComponent body;

		public void init(Car car)
		{
			this.car = car;
			this.gear = new DamageComponent(DamageType.Gear);
			this.body = new DamageComponent(DamageType.Body);
			this.contacts = new DamageContact[8];
			for (int i = 0; i < this.contacts.Length; i++)
			{
				this.contacts[i] = new DamageContact();
			}
		}

		private void OnCollisionEnter(Collision co)
		{
			// Collisions of cars other than the player's car are ignored.
			if (!CarMaster.isMyCar(this.car.oi))
			{
				return;
			}
			Vector3 forward = base.transform.forward;
			Vector3 down = -base.transform.up;
			this.body.clear();
			this.gear.clear();
			this.updateContacts(co);
			int contactCount = co.contacts.Length;
			float impactSpeed = co.relativeVelocity.magnitude;
			Vector3 velocity = this.gameObject.GetComponent<Rigidbody>().velocity;
			// velLast holds the velocity from the previous collision, not the previous frame. On
			// the first collision it is zero, so the dot product is 0 and dirChange is 1.
			float dirDot = Vector3.Dot(velocity.normalized, this.velLast.normalized);
			this.velLast = velocity;
			float dirChange = 1f - dirDot;
			// Example: a dot of 0.9 gives a change of 0.1, which scores body impacts but not gear
			// impacts, since those need more than 0.2.
			if (dirChange > 0.02f)
			{
				float halfChange = dirChange * 0.5f;
				if (contactCount >= 1 & this.contacts[0].dt == DamageType.Body)
				{
					// A contact normal parallel to the car's forward axis gives a magnitude of 1
					// and a side contact about 0; addImpact takes the absolute value.
					float impact = Vector3.Dot(forward, co.contacts[0].normal);
					this.body.addImpact(impact, halfChange);
				}
				if (contactCount >= 2 & this.contacts[1].dt == DamageType.Body)
				{
					float impact2 = Vector3.Dot(forward, co.contacts[1].normal);
					this.body.addImpact(impact2, halfChange);
				}
				if (contactCount >= 3 & this.contacts[2].dt == DamageType.Body)
				{
					float impact3 = Vector3.Dot(forward, co.contacts[2].normal);
					this.body.addImpact(impact3, halfChange);
				}
				this.body.updateVolume();
				this.body.playSounds();
			}
			if (dirChange > 0.2f)
			{
				if (contactCount >= 1 & this.contacts[0].dt == DamageType.Gear)
				{
					// A normal along the car's down axis scores 0, while a sideways normal scores
					// the full impact speed. Impacts of 0.15 or less are dropped.
					float gearImpact = (1f - Vector3.Dot(down, co.contacts[0].normal)) * impactSpeed;
					if (gearImpact > 0.15f)
					{
						this.gear.addImpact(gearImpact, gearImpact);
					}
				}
				if (contactCount >= 2 & this.contacts[1].dt == DamageType.Gear)
				{
					float gearImpact2 = (1f - Vector3.Dot(down, co.contacts[1].normal)) * impactSpeed;
					if (gearImpact2 > 0.15f)
					{
						this.gear.addImpact(gearImpact2, gearImpact2);
					}
				}
				this.gear.updateVolume();
				this.gear.playSounds();
			}
			// Both volumes were cleared above, so only this collision can trigger damage.
			if (this.gear.volume + this.body.volume > 0f)
			{
				this.car.cc.applyDamage(this.gear, this.body);
			}
		}

		private void updateContacts(Collision co)
		{
			// At most 8 contacts are classified; the checks above read only the first three slots.
			int count = Mathf.Min(co.contacts.Length, this.contacts.Length);
			for (int i = 0; i < count; i++)
			{
				this.contacts[i].setType(co.contacts[i]);
			}
		}
	}
}
