// Stand-in for the Unity engine: colliders, Rigidbody, raycasts and trigger/collision messages; no dynamics. Not the engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

		internal bool live => enabled && go.activeInHierarchy;

		// World bounds, the point of the collider nearest to p (p itself inside), and a ray hit
		// from outside (a ray starting inside misses, as in the engine).
		internal virtual void Bounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }
		internal virtual Vector3 ClosestPoint(Vector3 p) => transform.position;
		internal virtual bool Cast(Vector3 o, Vector3 d, out float dist, out Vector3 normal) { dist = 0; normal = Vector3.zero; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		internal override void Bounds(out Vector3 min, out Vector3 max) {
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++) {
				Vector3 c = transform.TransformPoint(center + Vector3.Scale(size * 0.5f,
					new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1)));
				min = new Vector3(Mathf.Min(min.x, c.x), Mathf.Min(min.y, c.y), Mathf.Min(min.z, c.z));
				max = new Vector3(Mathf.Max(max.x, c.x), Mathf.Max(max.y, c.y), Mathf.Max(max.z, c.z));
			}
		}

		internal override Vector3 ClosestPoint(Vector3 p) {
			Vector3 l = transform.InverseTransformPoint(p) - center, h = size * 0.5f;
			l = new Vector3(Mathf.Clamp(l.x, -h.x, h.x), Mathf.Clamp(l.y, -h.y, h.y), Mathf.Clamp(l.z, -h.z, h.z));
			return transform.TransformPoint(center + l);
		}

		// Slab test in the box's own space; the entry face gives the normal.
		internal override bool Cast(Vector3 o, Vector3 d, out float dist, out Vector3 normal) {
			Vector3 lo = transform.InverseTransformPoint(o) - center;
			Vector3 ld = transform.InverseTransformPoint(o + d) - center - lo;
			Vector3 h = size * 0.5f;
			float tin = float.NegativeInfinity, tout = float.PositiveInfinity;
			int axis = 0;
			dist = 0; normal = Vector3.zero;
			for (int i = 0; i < 3; i++) {
				if (Mathf.Abs(ld[i]) < 1e-9f) {
					if (lo[i] < -h[i] || lo[i] > h[i]) return false;
					continue;
				}
				float t1 = (-h[i] - lo[i]) / ld[i], t2 = (h[i] - lo[i]) / ld[i];
				if (t1 > t2) (t1, t2) = (t2, t1);
				if (t1 > tin) { tin = t1; axis = i; }
				if (t2 < tout) tout = t2;
			}
			if (tin > tout || tin < 0) return false;
			Vector3 n = Vector3.zero;
			n[axis] = ld[axis] > 0 ? -1 : 1;
			dist = tin;
			normal = (transform.rotation * n).normalized;
			return true;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;

		internal Vector3 worldCenter => transform.TransformPoint(center);
		internal float worldRadius {
			get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); }
		}

		internal override void Bounds(out Vector3 min, out Vector3 max) {
			Vector3 r = Vector3.one * worldRadius;
			min = worldCenter - r; max = worldCenter + r;
		}

		internal override Vector3 ClosestPoint(Vector3 p) {
			Vector3 c = worldCenter, v = p - c;
			float r = worldRadius;
			return v.sqrMagnitude <= r * r ? p : c + v.normalized * r;
		}

		internal override bool Cast(Vector3 o, Vector3 d, out float dist, out Vector3 normal) {
			Vector3 c = worldCenter, m = o - c;
			float r = worldRadius, b = Vector3.Dot(m, d), q = m.sqrMagnitude - r * r, disc = b * b - q;
			dist = 0; normal = Vector3.zero;
			if (q <= 0 || b > 0 || disc < 0) return false;
			dist = -b - Mathf.Sqrt(disc);
			normal = (o + d * dist - c).normalized;
			return true;
		}
	}

	// Velocity changes only through AddForce (mass 1) or a setter: bodies are not moved.
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		/// <summary>
		/// Starts at zero and nothing here reads it; Unity computes it from the attached colliders
		/// unless it is set.
		/// </summary>
		public Vector3 centerOfMass { get; set; }

		/// <summary>
		/// Velocity changes during this call; Unity applies the force only at the next physics
		/// step, so velocity read right after AddForce is still unchanged there.
		/// </summary>
		public void AddForce(Vector3 force) { velocity += force * Time.deltaTime; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
	}

	public struct Ray
	{
		public Vector3 origin { get; set; }
		/// <summary>
		/// Setting direction here stores the vector as given; Unity's setter normalizes it, so only
		/// the constructor gives a unit direction in this stub.
		/// </summary>
		public Vector3 direction { get; set; }

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	/// <summary>
	/// Carries only point, normal and collider; Unity's hit also reports distance, transform and
	/// rigidbody.
	/// </summary>
	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public Collider collider { get; internal set; }
	}

	/// <summary>
	/// Has no contact point or separation, unlike Unity; only the normal and the two colliders are
	/// set.
	/// </summary>
	public struct ContactPoint
	{
		public Vector3 normal { get; internal set; }
		public Collider thisCollider { get; internal set; }
		public Collider otherCollider { get; internal set; }
	}

	// What a collider receives about the other one; the normal points from the other toward it.
	public class Collision
	{
		public Vector3 relativeVelocity { get; internal set; }
		/// <summary>
		/// Unity's Collision also exposes the other collider, gameObject and rigidbody; here the
		/// other side is reached only through contacts[0].otherCollider.
		/// </summary>
		public ContactPoint[] contacts { get; internal set; }
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
			Raycast(ray.origin, ray.direction, out RaycastHit _, maxDistance, layerMask);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
			Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

		// Nearest hit within maxDistance on a collider whose layer is in layerMask; triggers count.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
			Vector3 d = direction.normalized;
			hitInfo = default;
			float best = maxDistance;
			foreach (Collider c in Colliders()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (c.Cast(origin, d, out float dist, out Vector3 n) && dist <= best) {
					best = dist;
					hitInfo = new RaycastHit { point = origin + d * dist, normal = n, collider = c };
				}
			}
			return hitInfo.collider != null;
		}

		public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers) {
			foreach (Collider c in Colliders())
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && (c.ClosestPoint(position) - position).sqrMagnitude <= radius * radius)
					return true;
			return false;
		}

		// Enabled colliders of active objects.
		static List<Collider> Colliders() {
			var list = new List<Collider>();
			foreach (GameObject g in GameObject.all)
				if (g.activeInHierarchy)
					foreach (Component c in g.comps) if (c is Collider col && col.enabled) list.Add(col);
			return list;
		}

		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset() { touching.Clear(); }

		// One step: pairs with a Rigidbody on at least one side (not the same body) that start to
		// overlap get OnTriggerEnter (if either is a trigger) or OnCollisionEnter; triggers that
		// stop overlapping get OnTriggerExit.
		internal static void Simulate() {
			// No OnTriggerStay, OnCollisionStay or OnCollisionExit is sent here, unlike Unity,
			// which sends all three.
			List<Collider> cols = Colliders();
			int n = cols.Count;
			var min = new Vector3[n]; var max = new Vector3[n]; var body = new Rigidbody[n];
			for (int i = 0; i < n; i++) { cols[i].Bounds(out min[i], out max[i]); body[i] = cols[i].attachedRigidbody; }
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < n; i++)
				for (int j = i + 1; j < n; j++) {
					if (body[i] == body[j]) continue;
					if (min[i].x > max[j].x || min[j].x > max[i].x || min[i].y > max[j].y || min[j].y > max[i].y || min[i].z > max[j].z || min[j].z > max[i].z) continue;
					Collider a = cols[i], b = cols[j];
					if (!Overlap(a, b, min[i], max[i], min[j], max[j], out Vector3 normal)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b)) || touching.Contains((b, a))) continue;
					if (a.isTrigger || b.isTrigger) {
						Deliver(a, "OnTriggerEnter", b);
						Deliver(b, "OnTriggerEnter", a);
					} else {
						Vector3 va = body[i] == null ? Vector3.zero : body[i].velocity, vb = body[j] == null ? Vector3.zero : body[j].velocity;
						Deliver(a, "OnCollisionEnter", Hit(a, b, normal, va - vb));
						Deliver(b, "OnCollisionEnter", Hit(b, a, -normal, vb - va));
					}
				}
			foreach (var (a, b) in touching)
				if (!now.Contains((a, b)) && !now.Contains((b, a)) && (a.isTrigger || b.isTrigger) && a.live && b.live) {
					Deliver(a, "OnTriggerExit", b);
					Deliver(b, "OnTriggerExit", a);
				}
			touching = now;
		}

		static Collision Hit(Collider self, Collider other, Vector3 normal, Vector3 relVel) =>
			new Collision { relativeVelocity = relVel, contacts = new[] {
				new ContactPoint { normal = normal, thisCollider = self, otherCollider = other } } };

		// Normal points from b toward a. Spheres test exactly against the other's nearest point;
		// two boxes test their world bounds and part along the axis of least overlap.
		static bool Overlap(Collider a, Collider b, Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax, out Vector3 normal) {
			if (a is SphereCollider sa) {
				Vector3 c = sa.worldCenter;
				Vector3 v = c - b.ClosestPoint(c);
				normal = v.sqrMagnitude > 1e-12f ? v.normalized : (c - b.transform.position).normalized;
				return v.sqrMagnitude <= sa.worldRadius * sa.worldRadius;
			}
			if (b is SphereCollider) {
				bool hit = Overlap(b, a, bmin, bmax, amin, amax, out normal);
				normal = -normal;
				return hit;
			}
			// Two boxes count as overlapping whenever their world bounds do, even when rotated
			// boxes are apart; Unity tests the oriented boxes themselves.
			Vector3 lo = new Vector3(Mathf.Max(amin.x, bmin.x), Mathf.Max(amin.y, bmin.y), Mathf.Max(amin.z, bmin.z));
			Vector3 hi = new Vector3(Mathf.Min(amax.x, bmax.x), Mathf.Min(amax.y, bmax.y), Mathf.Min(amax.z, bmax.z));
			Vector3 gap = hi - lo, side = (amin + amax) - (bmin + bmax);
			int axis = gap.x <= gap.y && gap.x <= gap.z ? 0 : gap.y <= gap.z ? 1 : 2;
			normal = Vector3.zero;
			normal[axis] = side[axis] >= 0 ? 1 : -1;
			return true;
		}

		// To the collider's object and, if another, to the object of its Rigidbody.
		static void Deliver(Collider c, string message, object arg) {
			Host.SendAll(c.gameObject, message, arg);
			Rigidbody rb = c.attachedRigidbody;
			if (rb != null && rb.gameObject != c.gameObject) Host.SendAll(rb.gameObject, message, arg);
		}
	}
}
