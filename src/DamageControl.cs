using UnityEngine;

namespace TCar
{
	/// <summary>
	/// Turns collision contacts into body and gear damage and crash sounds, only for the player's
	/// car.
	/// </summary>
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
			if (!CarMaster.isMyCar(this.car.oi))
			{
				return;
			}
			GameObject gameObject = base.gameObject;
			Vector3 vector = gameObject.transform.forward;
			Vector3 v = -gameObject.transform.up;
			this.body.clear();
			this.gear.clear();
			this.updateContacts(co);
			int num = co.contacts.Length;
			float magnitude = co.relativeVelocity.magnitude;
			Vector3 velocity = this.gameObject.GetComponent<Rigidbody>().velocity;
			// Impact size comes from how much the velocity direction changed since the last
			// collision; 1 - dot is 0 when unchanged, 2 when reversed.
			float num2 = Vector3.Dot(velocity.normalized, this.velLast.normalized);
			this.velLast = velocity;
			float b = 1f - num2;
			// Body sounds need a change above 0.02; gear needs a stronger one above 0.2.
			if (b > 0.02f)
			{
				float num3 = b * 0.5f;
				// Only the first three contacts are scored for body, the first two for gear.
				if (num >= 1 & this.contacts[0].dt == DamageType.Body)
				{
					float impact = Vector3.Dot(vector, co.contacts[0].normal);
					this.body.addImpact(impact, num3);
				}
				if (num >= 2 & this.contacts[1].dt == DamageType.Body)
				{
					float impact2 = Vector3.Dot(vector, co.contacts[1].normal);
					this.body.addImpact(impact2, num3);
				}
				if (num >= 3 & this.contacts[2].dt == DamageType.Body)
				{
					float impact3 = Vector3.Dot(vector, co.contacts[2].normal);
					this.body.addImpact(impact3, num3);
				}
				this.body.updateVolume();
				this.body.playSounds();
			}
			if (b > 0.2f)
			{
				if (num >= 1 & this.contacts[0].dt == DamageType.Gear)
				{
					// Scales by how far the normal differs from straight down under the car, times
					// impact speed.
					float num4 = (1f - Vector3.Dot(v, co.contacts[0].normal)) * magnitude;
					if (num4 > 0.15f)
					{
						this.gear.addImpact(num4, num4);
					}
				}
				if (num >= 2 & this.contacts[1].dt == DamageType.Gear)
				{
					float num5 = (1f - Vector3.Dot(v, co.contacts[1].normal)) * magnitude;
					if (num5 > 0.15f)
					{
						this.gear.addImpact(num5, num5);
					}
				}
				this.gear.updateVolume();
				this.gear.playSounds();
			}
			if (this.gear.volume + this.body.volume > 0f)
			{
				this.car.cc.applyDamage(this.gear, this.body);
			}
		}

		private void updateContacts(Collision co)
		{
			// At most 8 contacts are typed; extra contacts keep their old type.
			int num = Mathf.Min(co.contacts.Length, this.contacts.Length);
			for (int i = 0; i < num; i++)
			{
				this.contacts[i].setType(co.contacts[i]);
			}
		}
	}
}
