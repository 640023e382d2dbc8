// Stand-in for the Unity engine's physics, on axis-aligned boxes only: BoxCollider,
// CharacterController (a Collider moved one axis at a time, stopping at solid colliders),
// trigger enter/stay/exit messages, and Physics.Raycast.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public abstract class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;

		internal abstract void Bounds(out Vector3 min, out Vector3 max);

		internal bool Live { get { return enabled && !destroyed && gameObject.inScene && !gameObject.destroyed; } }
	}

	public class BoxCollider : Collider {
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override void Bounds(out Vector3 min, out Vector3 max) {
			// Only position and localScale are used, so rotation and parent scale are ignored.
			// Unity's box follows the object's full world transform, rotation included.
			Vector3 s = transform.localScale;
			Vector3 c = transform.position + Vector3.Scale(center, s);
			Vector3 half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
			min = c - half;
			max = c + half;
		}
	}

	public class ControllerColliderHit {
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Vector3 normal;
		public Vector3 point;
		public Vector3 moveDirection;
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
		public Vector3 point;
		public Transform transform { get { return collider.transform; } }
	}

	public class CharacterController : Collider {
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;
		public bool isGrounded { get; private set; }
		public CollisionFlags collisionFlags { get; private set; }

		internal override void Bounds(out Vector3 min, out Vector3 max) {
			Vector3 c = transform.position + center;
			// The controller is a box with half-widths radius and max(height/2, radius), not the
			// capsule that Unity uses.
			Vector3 half = new Vector3(radius, Math.Max(height * 0.5f, radius), radius);
			min = c - half;
			max = c + half;
		}

		/// <summary>
		/// Moves one axis at a time and stops at the first solid collider of another object in the
		/// way; faces that only touch do not block. Each stop is reported by
		/// OnControllerColliderHit once the whole move is done.
		/// </summary>
		public CollisionFlags Move(Vector3 motion) {
			// Unity's controller has skin width, step offset and slope limit. Here motion is split
			// into x, then y, then z, and each axis stops flat at the nearest blocker.
			const float eps = 1e-4f;
			CollisionFlags flags = CollisionFlags.None;
			List<ControllerColliderHit> hits = new List<ControllerColliderHit>();
			List<Collider> solids = Physics.Colliders().FindAll(c => !c.isTrigger && c.gameObject != gameObject);
			for (int axis = 0; axis < 3; axis++) {
				float d = Get(motion, axis);
				if (d == 0f || float.IsNaN(d))
					continue;
				Bounds(out Vector3 min, out Vector3 max);
				float allowed = d;
				Collider blocker = null;
				foreach (Collider other in solids) {
					other.Bounds(out Vector3 omin, out Vector3 omax);
					if (!Overlaps(min, max, omin, omax, axis, eps))
						continue;
					float gap = d > 0f ? Get(omin, axis) - Get(max, axis) : Get(omax, axis) - Get(min, axis);
					if (d > 0f && gap >= -eps && gap < allowed) {
						allowed = Math.Max(gap, 0f);
						blocker = other;
					} else if (d < 0f && gap <= eps && gap > allowed) {
						allowed = Math.Min(gap, 0f);
						blocker = other;
					}
				}
				transform.position = Set(transform.position, axis, Get(transform.position, axis) + allowed);
				if (blocker != null) {
					flags |= axis != 1 ? CollisionFlags.Sides : d < 0f ? CollisionFlags.Below : CollisionFlags.Above;
					Vector3 dir = Set(Vector3.zero, axis, Math.Sign(d));
					Bounds(out min, out max);
					Vector3 point = Set((min + max) * 0.5f, axis, d > 0f ? Get(max, axis) : Get(min, axis));
					hits.Add(new ControllerColliderHit { collider = blocker, normal = -dir, point = point, moveDirection = dir });
				}
			}
			collisionFlags = flags;
			isGrounded = (flags & CollisionFlags.Below) != 0;
			foreach (ControllerColliderHit hit in hits)
				gameObject.BroadcastMessage("OnControllerColliderHit", hit);
			return flags;
		}

		/// <summary>Whether two boxes overlap by more than eps on every axis but skip (-1 for none).</summary>
		internal static bool Overlaps(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax, int skip, float eps) {
			for (int a = 0; a < 3; a++)
				if (a != skip && (Get(amax, a) - Get(bmin, a) <= eps || Get(bmax, a) - Get(amin, a) <= eps))
					return false;
			return true;
		}

		internal static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }

		internal static Vector3 Set(Vector3 v, int axis, float value) {
			if (axis == 0) v.x = value; else if (axis == 1) v.y = value; else v.z = value;
			return v;
		}
	}

	public static class Physics {
		internal static readonly List<KeyValuePair<Collider, Collider>> touching = new List<KeyValuePair<Collider, Collider>>();

		internal static List<Collider> Colliders() {
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Engine.Objects())
				foreach (Component c in go.components)
					if (c is Collider col && col.Live)
						list.Add(col);
			return list;
		}

		static bool Inside(Vector3 p, Vector3 min, Vector3 max) {
			return p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y && p.z > min.z && p.z < max.z;
		}

		/// <summary>The nearest collider the ray enters within the distance, triggers included.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			if (dir == Vector3.zero)
				return false;
			float best = float.MaxValue;
			foreach (Collider c in Colliders()) {
				c.Bounds(out Vector3 min, out Vector3 max);
				if (Inside(origin, min, max))
					continue;
				float tmin = 0f, tmax = maxDistance;
				bool miss = false;
				for (int a = 0; a < 3 && !miss; a++) {
					float o = CharacterController.Get(origin, a), d = CharacterController.Get(dir, a);
					float lo = CharacterController.Get(min, a), hi = CharacterController.Get(max, a);
					if (Math.Abs(d) < 1e-8f) {
						miss = o <= lo || o >= hi;
						continue;
					}
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					tmin = Math.Max(tmin, Math.Min(t1, t2));
					tmax = Math.Min(tmax, Math.Max(t1, t2));
					miss = tmin > tmax;
				}
				if (!miss && tmin < best) {
					best = tmin;
					hitInfo = new RaycastHit { collider = c, distance = tmin, point = origin + dir * tmin };
				}
			}
			return hitInfo.collider != null;
		}

		/// <summary>Sends OnTriggerEnter, OnTriggerStay and OnTriggerExit to both objects of each pair.</summary>
		internal static void TriggerPass() {
			// Unity sends trigger messages only when one collider of the pair has a Rigidbody or
			// is a CharacterController. Here any live pair in which one collider is a trigger is
			// tested, and only on bounds.
			List<Collider> all = Colliders();
			List<KeyValuePair<Collider, Collider>> now = new List<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || (!a.isTrigger && !b.isTrigger))
						continue;
					a.Bounds(out Vector3 amin, out Vector3 amax);
					b.Bounds(out Vector3 bmin, out Vector3 bmax);
					if (CharacterController.Overlaps(amin, amax, bmin, bmax, -1, 0f))
						now.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			List<KeyValuePair<Collider, Collider>> before = new List<KeyValuePair<Collider, Collider>>(touching);
			touching.Clear();
			touching.AddRange(now);
			foreach (var pair in now) {
				if (!before.Exists(p => Same(p, pair)))
					Tell(pair, "OnTriggerEnter");
				Tell(pair, "OnTriggerStay");
			}
			foreach (var pair in before)
				if (!now.Exists(p => Same(p, pair)) && !pair.Key.gameObject.destroyed && !pair.Value.gameObject.destroyed)
					Tell(pair, "OnTriggerExit");
		}

		static bool Same(KeyValuePair<Collider, Collider> p, KeyValuePair<Collider, Collider> q) {
			return (ReferenceEquals(p.Key, q.Key) && ReferenceEquals(p.Value, q.Value)) || (ReferenceEquals(p.Key, q.Value) && ReferenceEquals(p.Value, q.Key));
		}

		static void Tell(KeyValuePair<Collider, Collider> pair, string message) {
			pair.Key.gameObject.BroadcastMessage(message, pair.Value);
			pair.Value.gameObject.BroadcastMessage(message, pair.Key);
		}
	}
}
