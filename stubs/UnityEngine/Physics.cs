// Stand-in for the game engine (UnityEngine): raycasts on box colliders, overlap-based trigger/collision messages.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct RaycastHit {
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		public Transform transform {
			get {
				if (collider == null) return null;
				Rigidbody rb = collider.attachedRigidbody;
				return rb != null ? rb.transform : collider.transform;
			}
		}
	}

	public struct ContactPoint {
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public Collider thisCollider { get; internal set; }
		public Collider otherCollider { get; internal set; }
	}

	public class Collision {
		public Vector3 relativeVelocity { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
		public Collider collider { get; internal set; }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics {
		public const int DefaultRaycastLayers = ~(1 << 2);
		static HashSet<long> touching = new HashSet<long>();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo,
				float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			if (dir == Vector3.zero) return false;
			bool found = false;
			// Only enabled BoxColliders are tested in this stub, while Unity's raycast also hits
			// sphere, capsule, mesh and other collider types.
			foreach (BoxCollider box in Colliders()) {
				if ((layerMask & (1 << box.gameObject.layer)) == 0) continue;
				float t;
				Vector3 n;
				if (RayBox(box, origin, dir, out t, out n) && t <= maxDistance && (!found || t < hitInfo.distance)) {
					found = true;
					hitInfo = new RaycastHit { point = origin + dir * t, normal = n, distance = t, collider = box };
				}
			}
			return found;
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo,
				float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
		}

		internal static List<BoxCollider> Colliders() {
			List<BoxCollider> list = new List<BoxCollider>();
			foreach (Object o in Engine.FindLive(typeof(BoxCollider))) {
				BoxCollider b = (BoxCollider)o;
				if (b.enabled) list.Add(b);
			}
			return list;
		}

		// Slab test in the box's local space (the mapping is affine, so the ray parameter is
		// shared). A ray starting inside the box does not hit it.
		static bool RayBox(BoxCollider box, Vector3 origin, Vector3 dir, out float t, out Vector3 normal) {
			Transform tr = box.transform;
			Vector3 o = tr.InverseTransformPoint(origin);
			Vector3 d = tr.InverseTransformPoint(origin + dir) - o;
			Vector3 min = box.center - box.size * 0.5f, max = box.center + box.size * 0.5f;
			float tNear = float.NegativeInfinity, tFar = float.PositiveInfinity;
			int axis = -1;
			float sign = 0;
			t = 0;
			normal = Vector3.zero;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(d[i]) < 1e-9f) {
					if (o[i] < min[i] || o[i] > max[i]) return false;
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				float s = -1;
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; s = 1; }
				if (t1 > tNear) { tNear = t1; axis = i; sign = s; }
				if (t2 < tFar) tFar = t2;
				if (tNear > tFar) return false;
			}
			if (axis < 0 || tNear < 0) return false;
			t = tNear;
			Vector3 ln = new Vector3(axis == 0 ? sign : 0, axis == 1 ? sign : 0, axis == 2 ? sign : 0);
			normal = (tr.rotation * ln).normalized;
			return true;
		}

		static void WorldBounds(BoxCollider box, out Vector3 min, out Vector3 max) {
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			Vector3 h = box.size * 0.5f;
			for (int i = 0; i < 8; i++) {
				Vector3 c = box.center + new Vector3((i & 1) != 0 ? h.x : -h.x, (i & 2) != 0 ? h.y : -h.y, (i & 4) != 0 ? h.z : -h.z);
				Vector3 w = box.transform.TransformPoint(c);
				min = Vector3.Min(min, w);
				max = Vector3.Max(max, w);
			}
		}

		// Once per frame: pairs that start to overlap, with a Rigidbody on at least one side, get
		// OnTriggerEnter (either is a trigger) or OnCollisionEnter.
		internal static void Step() {
			List<BoxCollider> list = Colliders();
			int n = list.Count;
			Vector3[] mins = new Vector3[n], maxs = new Vector3[n];
			Rigidbody[] rbs = new Rigidbody[n];
			for (int i = 0; i < n; i++) {
				WorldBounds(list[i], out mins[i], out maxs[i]);
				rbs[i] = list[i].attachedRigidbody;
			}
			HashSet<long> now = new HashSet<long>();
			List<KeyValuePair<int, int>> entered = new List<KeyValuePair<int, int>>();
			for (int i = 0; i < n; i++)
				for (int j = i + 1; j < n; j++) {
					if (rbs[i] == null && rbs[j] == null || rbs[i] != null && rbs[i] == rbs[j]) continue;
					// Overlap is judged on each box's world-space axis-aligned bounds, so a
					// rotated box touches wherever its enclosing bounds do, unlike Unity, which
					// tests the actual shapes.
					if (mins[i].x >= maxs[j].x || mins[j].x >= maxs[i].x || mins[i].y >= maxs[j].y
						|| mins[j].y >= maxs[i].y || mins[i].z >= maxs[j].z || mins[j].z >= maxs[i].z) continue;
					int a = list[i].id, b = list[j].id;
					long key = ((long)Math.Min(a, b) << 32) | (uint)Math.Max(a, b);
					now.Add(key);
					if (!touching.Contains(key)) entered.Add(new KeyValuePair<int, int>(i, j));
				}
			// Pairs that stop overlapping are just dropped here: no Stay or Exit messages are sent
			// and nothing is pushed apart, whereas Unity sends both kinds and resolves the
			// contact.
			touching = now;
			foreach (KeyValuePair<int, int> p in entered) {
				BoxCollider a = list[p.Key], b = list[p.Value];
				if (a.isTrigger || b.isTrigger) {
					Engine.Send(a.gameObject, "OnTriggerEnter", b, true);
					Engine.Send(b.gameObject, "OnTriggerEnter", a, true);
					continue;
				}
				// One contact at the centre of the bounds' overlap, with a normal joining the two
				// bounds' centres, stands in for the contact points Unity computes.
				Vector3 point = (Vector3.Max(mins[p.Key], mins[p.Value]) + Vector3.Min(maxs[p.Key], maxs[p.Value])) * 0.5f;
				Vector3 normal = ((mins[p.Key] + maxs[p.Key]) - (mins[p.Value] + maxs[p.Value])).normalized;
				if (normal == Vector3.zero) normal = Vector3.up;
				Vector3 va = a.attachedRigidbody != null ? a.attachedRigidbody.velocity : Vector3.zero;
				Vector3 vb = b.attachedRigidbody != null ? b.attachedRigidbody.velocity : Vector3.zero;
				Engine.Send(a.gameObject, "OnCollisionEnter", MakeCollision(a, b, point, normal, va - vb), true);
				Engine.Send(b.gameObject, "OnCollisionEnter", MakeCollision(b, a, point, -normal, vb - va), true);
			}
		}

		static Collision MakeCollision(Collider self, Collider other, Vector3 point, Vector3 normal, Vector3 rel) {
			ContactPoint cp = new ContactPoint { point = point, normal = normal, thisCollider = self, otherCollider = other };
			return new Collision { relativeVelocity = rel, contacts = new[] { cp }, collider = other };
		}

		internal static void Clear() { touching.Clear(); }
	}
}
