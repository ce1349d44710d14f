// Engine stand-in for Unity: rigidbodies, colliders and the physics messages. Each collider is an
// axis-aligned box (rotation ignored); there is no gravity. Each frame, overlapping pairs from
// different roots get OnTriggerStay/OnTriggerExit (one is a trigger) or OnCollisionEnter/Exit (one
// has a Rigidbody); an emitting ParticleEmitter sends OnParticleCollision to what its forward ray hits.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic, useGravity = true;
		public float mass = 1;
		public RigidbodyConstraints constraints;

		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
			Vector3 d = transform.position - from;
			float falloff = explosionRadius > 0 ? Mathf.Clamp01(1 - Vector3.Distance(transform.position, explosionPosition) / explosionRadius) : 1;
			velocity += d.normalized * explosionForce * falloff / mass;
		}

		internal void Advance(float dt)
		{
			if (isKinematic) return;
			Vector3 p = transform.position, v = velocity * dt;
			if ((constraints & RigidbodyConstraints.FreezePositionX) == 0) p.x += v.x;
			if ((constraints & RigidbodyConstraints.FreezePositionY) == 0) p.y += v.y;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) == 0) p.z += v.z;
			transform.position = p;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.gameObject.rigidbody) return t.gameObject.rigidbody;
				return null;
			}
		}
		internal virtual Vector3 Extents { get { return Vector3.zero; } }
		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale;
			s = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
			Vector3 c = transform.position + Vector3.Scale(transform.lossyScale, center), e = Vector3.Scale(s, Extents);
			min = c - e;
			max = c + e;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 Extents { get { return size / 2; } }
	}
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override Vector3 Extents { get { return new Vector3(radius, radius, radius); } }
	}
	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f, height = 2;
		internal override Vector3 Extents { get { return new Vector3(radius, Math.Max(radius, height / 2), radius); } }
	}

	// A wheel: takes no part in contacts; rpm follows how fast its transform moves and its radius.
	public class WheelCollider : Collider
	{
		/// <summary>
		/// Advance reads only radius; brakeTorque and motorTorque are stored but nothing here
		/// applies them, whereas in Unity they drive and brake the wheel.
		/// </summary>
		public float radius = 0.5f, brakeTorque, motorTorque;
		public float rpm { get; private set; }
		Vector3? last;
		internal void Advance(float dt)
		{
			Vector3 p = transform.position;
			if (last.HasValue && dt > 0)
				rpm = Vector3.Dot(p - last.Value, transform.forward) / dt / (2 * Mathf.PI * radius) * 60;
			last = p;
		}
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider thisCollider, otherCollider;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
		public Vector3 relativeVelocity;
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;
		static HashSet<Tuple<Collider, Collider>> ignored = new HashSet<Tuple<Collider, Collider>>();
		static Dictionary<Tuple<Collider, Collider>, bool> touching = new Dictionary<Tuple<Collider, Collider>, bool>();

		internal static void Reset()
		{
			ignored.Clear();
			touching.Clear();
		}

		static IEnumerable<Collider> Colliders()
		{
			return Engine.Active<Collider>().Where(c => c.enabled && !(c is WheelCollider));
		}

		static Tuple<Collider, Collider> Pair(Collider a, Collider b)
		{
			return a.GetHashCode() <= b.GetHashCode() ? Tuple.Create(a, b) : Tuple.Create(b, a);
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2) { IgnoreCollision(collider1, collider2, true); }
		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
		{
			if (ignore) ignored.Add(Pair(collider1, collider2)); else ignored.Remove(Pair(collider1, collider2));
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, maxDistance, DefaultRaycastLayers);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, maxDistance, layerMask);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers);
		}
		// The nearest hit; a ray that starts inside a collider does not hit it.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 min, max;
				c.Bounds(out min, out max);
				float near = 0, far = float.MaxValue;
				int axis = -1;
				bool miss = false, inside = true;
				for (int i = 0; i < 3 && !miss; i++)
				{
					float o = i == 0 ? origin.x : i == 1 ? origin.y : origin.z, v = i == 0 ? d.x : i == 1 ? d.y : d.z;
					float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
					if (o < lo || o > hi) inside = false;
					if (Math.Abs(v) < 1e-9f) { if (o < lo || o > hi) miss = true; continue; }
					float t1 = (lo - o) / v, t2 = (hi - o) / v;
					if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
					if (t1 > near) { near = t1; axis = i; }
					if (t2 < far) far = t2;
					if (near > far) miss = true;
				}
				if (miss || inside || near > best) continue;
				Vector3 n = Vector3.zero;
				if (axis == 0) n.x = -Mathf.Sign(d.x); else if (axis == 1) n.y = -Mathf.Sign(d.y); else if (axis == 2) n.z = -Mathf.Sign(d.z);
				best = near;
				found = true;
				hitInfo = new RaycastHit { point = origin + d * near, normal = n, distance = near, collider = c };
			}
			return found;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders().Where(c =>
			{
				Vector3 min, max;
				c.Bounds(out min, out max);
				Vector3 p = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
				return Vector3.Distance(p, position) <= radius;
			}).ToArray();
		}

		internal static void Step()
		{
			List<Collider> all = Colliders().ToList();
			Dictionary<Tuple<Collider, Collider>, bool> now = new Dictionary<Tuple<Collider, Collider>, bool>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.transform.root == b.transform.root || ignored.Contains(Pair(a, b))) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					// Trigger pairs pass this check even when neither side has a Rigidbody; Unity
					// sends trigger messages only when at least one of the two has a Rigidbody.
					if (!trigger && !a.attachedRigidbody && !b.attachedRigidbody) continue;
					Vector3 amin, amax, bmin, bmax;
					a.Bounds(out amin, out amax);
					b.Bounds(out bmin, out bmax);
					if (amax.x < bmin.x || bmax.x < amin.x || amax.y < bmin.y || bmax.y < amin.y || amax.z < bmin.z || bmax.z < amin.z) continue;
					Tuple<Collider, Collider> key = Pair(a, b);
					now[key] = trigger;
					// Triggers get OnTriggerStay on every overlapping frame but never
					// OnTriggerEnter, and solid pairs get no OnCollisionStay; Unity sends both of
					// those messages.
					if (trigger)
					{
						Send(a, "OnTriggerStay", b);
						Send(b, "OnTriggerStay", a);
					}
					else if (!touching.ContainsKey(key))
					{
						Send(a, "OnCollisionEnter", Hit(a, b, amin, amax, bmin, bmax));
						Send(b, "OnCollisionEnter", Hit(b, a, bmin, bmax, amin, amax));
					}
				}
			foreach (KeyValuePair<Tuple<Collider, Collider>, bool> gone in touching.Where(t => !now.ContainsKey(t.Key)).ToList())
			{
				Collider a = gone.Key.Item1, b = gone.Key.Item2;
				// As in Unity, a pair parted by a destroyed collider sends no exit.
				if (!a || !b) continue;
				if (gone.Value) { Send(a, "OnTriggerExit", b); Send(b, "OnTriggerExit", a); }
				else { Send(a, "OnCollisionExit", Hit(a, b)); Send(b, "OnCollisionExit", Hit(b, a)); }
			}
			touching = now;

			foreach (ParticleEmitter e in Engine.Active<ParticleEmitter>().ToList())
			{
				RaycastHit hit;
				if (e.emit && Raycast(e.transform.position, e.transform.forward, out hit, 1000))
					Send(hit.collider, "OnParticleCollision", e.gameObject);
			}
		}

		static void Send(Collider to, string message, object arg)
		{
			if (!to || !to.gameObject.activeInHierarchy) return;
			// Disabled scripts are skipped here; Unity sends collision and trigger messages to
			// disabled MonoBehaviours as well.
			foreach (MonoBehaviour mb in to.gameObject.components.OfType<MonoBehaviour>().ToList())
				if (!mb.destroyed && mb.enabled && mb.started) Engine.Call(mb, message, arg);
		}

		static Collision Hit(Collider self, Collider other)
		{
			return new Collision { collider = other, contacts = new ContactPoint[0], relativeVelocity = Vector3.zero };
		}

		// The normal lies along the axis of least overlap and points toward the receiver.
		static Collision Hit(Collider self, Collider other, Vector3 smin, Vector3 smax, Vector3 omin, Vector3 omax)
		{
			float[] overlap = new float[3];
			Vector3 sc = (smin + smax) / 2, oc = (omin + omax) / 2;
			overlap[0] = Math.Min(smax.x, omax.x) - Math.Max(smin.x, omin.x);
			overlap[1] = Math.Min(smax.y, omax.y) - Math.Max(smin.y, omin.y);
			overlap[2] = Math.Min(smax.z, omax.z) - Math.Max(smin.z, omin.z);
			int axis = overlap[0] <= overlap[1] && overlap[0] <= overlap[2] ? 0 : overlap[1] <= overlap[2] ? 1 : 2;
			Vector3 n = Vector3.zero;
			if (axis == 0) n.x = Mathf.Sign(sc.x - oc.x); else if (axis == 1) n.y = Mathf.Sign(sc.y - oc.y); else n.z = Mathf.Sign(sc.z - oc.z);
			Rigidbody rs = self.attachedRigidbody, ro = other.attachedRigidbody;
			Vector3 rv = (rs ? rs.velocity : Vector3.zero) - (ro ? ro.velocity : Vector3.zero);
			ContactPoint cp = new ContactPoint { point = (sc + oc) / 2, normal = n, thisCollider = self, otherCollider = other };
			return new Collision { collider = other, contacts = new[] { cp }, relativeVelocity = rv };
		}
	}
}
