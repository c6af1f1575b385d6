// Stand-in for the Unity engine: plain physics (sphere colliders, rigidbodies, raycasts, trigger and collision messages).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Impulse }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}
		internal bool Active() { return !destroyed && enabled && gameObject.activeInHierarchy && !gameObject.isAsset; }
		internal virtual Vector3 WorldCenter { get { return transform.position; } }
		internal virtual float WorldRadius { get { return 0f; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;
		internal override Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
		internal override float WorldRadius
		{
			get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); }
		}
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true, isKinematic;
		public float mass = 1f;
		Vector3 force, v;
		internal bool resting;   // came to rest on a solid collider, until pushed again

		public Vector3 velocity { get { return v; } set { v = value; resting = false; } }

		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
		public void AddForce(Vector3 f, ForceMode mode)
		{
			resting = false;
			switch (mode)
			{
				case ForceMode.Force: force += f / mass; break;
				case ForceMode.Impulse: velocity += f / mass; break;
			}
		}
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			AddExplosionForce(explosionForce, explosionPosition, explosionRadius, 0f, ForceMode.Force);
		}
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
		{
			Vector3 d = transform.position - (explosionPosition - Vector3.up * upwardsModifier);
			float dist = d.magnitude;
			if (explosionRadius > 0f && dist > explosionRadius) return;
			float k = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
			AddForce((dist > 1e-5f ? d / dist : Vector3.up) * explosionForce * k, mode);
		}

		internal void Step(float dt)
		{
			if (isKinematic || resting) { force = Vector3.zero; return; }
			if (useGravity) velocity += Physics.gravity * dt;
			velocity += force * dt;
			force = Vector3.zero;
			transform.position += velocity * dt;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point, normal;
		public float distance;
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		public Transform transform
		{
			get { Rigidbody r = rigidbody; return r != null ? r.transform : collider != null ? collider.transform : null; }
		}
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public static class Physics
	{
		internal static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		internal static void Reset() { touching.Clear(); }

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(origin, direction, out hitInfo, float.PositiveInfinity);
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			if (d == Vector3.zero) return false;
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in Engine.Components<Collider>())
			{
				// Triggers are always skipped here; Unity's default queries, with
				// Physics.queriesHitTriggers true, do hit trigger colliders.
				if (c.isTrigger || !c.Active()) continue;
				Vector3 oc = origin - c.WorldCenter;
				float r = c.WorldRadius;
				float cc = Vector3.Dot(oc, oc) - r * r;
				if (cc <= 0f) continue;                        // the origin is inside this collider
				float b = Vector3.Dot(oc, d);
				float disc = b * b - cc;
				if (disc < 0f) continue;
				float t = -b - (float)System.Math.Sqrt(disc);
				if (t < 0f || t > best) continue;
				best = t; found = true;
				Vector3 p = origin + d * t;
				hitInfo = new RaycastHit { collider = c, point = p, distance = t, normal = (p - c.WorldCenter).normalized };
			}
			return found;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> r = new List<Collider>();
			foreach (Collider c in Engine.Components<Collider>())
				if (c.Active() && Vector3.Distance(position, c.WorldCenter) <= radius + c.WorldRadius) r.Add(c);
			return r.ToArray();
		}

		// One fixed step: move the bodies, then report the overlaps that began or ended.
		internal static void Step(float dt)
		{
			foreach (Rigidbody r in Engine.Components<Rigidbody>()) if (r.gameObject.activeInHierarchy) r.Step(dt);
			List<Collider> all = new List<Collider>();
			foreach (Collider c in Engine.Components<Collider>()) if (c.Active()) all.Add(c);
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					// A kinematic body meeting a collider with no body, or another kinematic body,
					// still gets OnCollisionEnter here; Unity sends no collision messages for such
					// pairs, only trigger ones.
					if ((ra == null && rb == null) || ra == rb) continue;
					if (ra != null && rb != null && ra.resting && rb.resting) continue;   // bodies at rest lie still together
					if (Vector3.Distance(a.WorldCenter, b.WorldCenter) > a.WorldRadius + b.WorldRadius) continue;
					var pair = new KeyValuePair<Collider, Collider>(a, b);
					now.Add(pair);
					if (!touching.Contains(pair)) Begin(a, b, ra, rb);
				}
			// Only OnTriggerExit is sent when a pair separates; OnCollisionExit, OnCollisionStay
			// and OnTriggerStay, which Unity sends, never come from this step.
			foreach (var pair in touching)
				if (!now.Contains(pair) && (pair.Key.isTrigger || pair.Value.isTrigger))
				{
					if (pair.Key) Send(pair.Key, "OnTriggerExit", pair.Value);
					if (pair.Value) Send(pair.Value, "OnTriggerExit", pair.Key);
				}
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Begin(Collider a, Collider b, Rigidbody ra, Rigidbody rb)
		{
			if (a.isTrigger || b.isTrigger)
			{
				Send(a, "OnTriggerEnter", b);
				Send(b, "OnTriggerEnter", a);
				return;
			}
			Vector3 n = (a.WorldCenter - b.WorldCenter).normalized;
			Vector3 p = b.WorldCenter + n * b.WorldRadius;
			// A moving body comes to rest on what doesn't move (no body, or a kinematic one).
			if (ra != null && !ra.isKinematic && (rb == null || rb.isKinematic)) { ra.velocity = Vector3.zero; ra.resting = true; }
			// Stopping dead is the whole collision response here, with no bounce, slide or
			// push-out; Unity's solver separates the bodies and lets them keep moving along the
			// contact.
			if (rb != null && !rb.isKinematic && (ra == null || ra.isKinematic)) { rb.velocity = Vector3.zero; rb.resting = true; }
			Send(a, "OnCollisionEnter", new Collision { collider = b, contacts = new[] { new ContactPoint { point = p, normal = n } } });
			Send(b, "OnCollisionEnter", new Collision { collider = a, contacts = new[] { new ContactPoint { point = p, normal = -n } } });
		}

		static void Send(Collider to, string message, object arg)
		{
			GameObject go = to.gameObject;
			go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody r = to.attachedRigidbody;
			if (r != null && r.gameObject != go && r.gameObject) r.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}
	}
}
