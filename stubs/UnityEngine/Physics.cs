// Stand-in for Unity's physics (Unity can't be had here): rigidbodies moved by their velocity,
// axis-aligned box colliders, trigger and collision messages, and Raycast. No gravity, no bounce.
using System.Collections.Generic;

namespace UnityEngine {
	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;

		public void AddForce(Vector3 force) { velocity = velocity + force * (Time.fixedDeltaTime / mass); }
		/// <summary>
		/// Unity turns torque into spin through the body's inertia tensor, not its mass; this stub
		/// divides by mass, and step never applies angularVelocity, so bodies never turn from it.
		/// </summary>
		public void AddTorque(Vector3 torque) { angularVelocity = angularVelocity + torque * (Time.fixedDeltaTime / mass); }
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;

		internal Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent)
					if (t.rigidbody != null) return t.rigidbody;
				return null;
			}
		}

		/// <summary>
		/// Only BoxCollider overrides this, so any other collider reports no box and both step and
		/// Raycast pass it by, where Unity's other collider shapes do collide and get hit.
		/// </summary>
		internal virtual bool box(out Vector3 min, out Vector3 max) {
			min = max = transform.position;
			return false;
		}
	}

	// The box is centred at the position plus center, sized by size times localScale, along the world axes.
	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override bool box(out Vector3 min, out Vector3 max) {
			Vector3 s = transform.localScale;
			Vector3 c = transform.position + new Vector3(center.x * s.x, center.y * s.y, center.z * s.z);
			Vector3 half = new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)) * 0.5f;
			min = c - half;
			max = c + half;
			return true;
		}
	}

	// Kept out of the box physics: the game only sets its steerAngle.
	public class WheelCollider : Component {
		public float steerAngle;
	}

	public class Collision {
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit {
		public Vector3 point;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics {
		private static Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool>();

		internal static void reset() { touching.Clear(); }

		private static List<Collider> colliders() {
			List<Collider> list = new List<Collider>();
			foreach (Component c in Engine.liveComponents())
				if (c is Collider && ((Collider)c).enabled) list.Add((Collider)c);
			return list;
		}

		internal static void step(float dt) {
			foreach (Component c in Engine.liveComponents())
				if (c is Rigidbody) c.transform.position = c.transform.position + ((Rigidbody)c).velocity * dt;

			List<Collider> all = colliders();
			Dictionary<(Collider, Collider), bool> now = new Dictionary<(Collider, Collider), bool>();
			List<(Collider, Collider, bool)> entered = new List<(Collider, Collider, bool)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || ra == rb) continue;
					Vector3 aMin, aMax, bMin, bMax;
					if (!a.box(out aMin, out aMax) || !b.box(out bMin, out bMax)) continue;
					if (aMin.x >= bMax.x || bMin.x >= aMax.x || aMin.y >= bMax.y || bMin.y >= aMax.y || aMin.z >= bMax.z || bMin.z >= aMax.z) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					now[(a, b)] = trigger;
					if (!touching.ContainsKey((a, b))) entered.Add((a, b, trigger));
				}
			List<(Collider, Collider)> exited = new List<(Collider, Collider)>();
			foreach (KeyValuePair<(Collider, Collider), bool> pair in touching)
				if (!now.ContainsKey(pair.Key) && pair.Value && all.Contains(pair.Key.Item1) && all.Contains(pair.Key.Item2)) exited.Add(pair.Key);
			touching = now;

			foreach ((Collider a, Collider b, bool trigger) in entered) {
				if (trigger) {
					a.gameObject.SendMessage("OnTriggerEnter", b);
					b.gameObject.SendMessage("OnTriggerEnter", a);
				} else {
					a.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = b });
					b.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = a });
				}
			}
			foreach ((Collider a, Collider b) in exited) {
				a.gameObject.SendMessage("OnTriggerExit", b);
				b.gameObject.SendMessage("OnTriggerExit", a);
			}
		}

		// The nearest box along the ray within maxDistance; boxes that hold the origin are left out.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			foreach (Collider c in colliders()) {
				Vector3 min, max;
				if (!c.box(out min, out max)) continue;
				float near = 0f, far = float.MaxValue;
				bool inside = true, missed = false;
				for (int axis = 0; axis < 3; axis++) {
					float o = origin[axis], v = d[axis], lo = min[axis], hi = max[axis];
					if (o <= lo || o >= hi) inside = false;
					if (Mathf.Abs(v) < 1e-8f) {
						if (o < lo || o > hi) missed = true;
						continue;
					}
					float t1 = (lo - o) / v, t2 = (hi - o) / v;
					near = Mathf.Max(near, Mathf.Min(t1, t2));
					far = Mathf.Min(far, Mathf.Max(t1, t2));
				}
				if (inside || missed || near > far || near > best) continue;
				best = near;
				hitInfo = new RaycastHit { point = origin + d * near, collider = c };
			}
			return hitInfo.collider != null;
		}
	}
}
