// Stand-in for Unity's 3D physics (colliders, Rigidbody, queries, contacts) answered from world bounds: not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, VelocityChange = 2, Acceleration = 5 }
	[System.Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64 }
	public enum QueryTriggerInteraction { UseGlobal = 0 }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		/// <summary>
		/// Every collider, spheres and capsules included, is reduced to this axis-aligned world box
		/// for queries and contacts, whereas Unity tests the real shape, so rounded and rotated
		/// colliders are hit sooner here than in Unity.
		/// </summary>
		public Bounds bounds { get { Vector3 a, b; World(out a, out b); return new Bounds((a + b) * 0.5f, b - a); } }
		internal virtual Vector3 Mid { get { return Vector3.zero; } }
		internal virtual Vector3 Half { get { return Vector3.zero; } }
		// world axis-aligned box enclosing the collider's local box
		internal void World(out Vector3 min, out Vector3 max)
		{
			Vector3 m = Mid, h = Half;
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue); max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 p = transform.TransformPoint(m + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
				min = Physics.Min(min, p); max = Physics.Max(max, p);
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
		internal override Vector3 Mid { get { return center; } }
		internal override Vector3 Half { get { return size * 0.5f; } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Vector3 Mid { get { return center; } }
		internal override Vector3 Half { get { return new Vector3(radius, radius, radius); } }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		internal override Vector3 Mid { get { return center; } }
		/// <summary>
		/// The capsule's box always stands along local Y, while Unity's CapsuleCollider also has a
		/// direction setting for X or Z capsules.
		/// </summary>
		internal override Vector3 Half { get { return new Vector3(radius, System.Math.Max(height * 0.5f, radius), radius); } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public bool isKinematic;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		internal Vector3? moveTo;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic) return;
			float dt = Time.fixedDeltaTime;
			velocity += mode == ForceMode.Force ? force * (dt / mass) : mode == ForceMode.Acceleration ? force * dt : force;
		}

		public void MovePosition(Vector3 position) { moveTo = position; }

		public RaycastHit[] SweepTestAll(Vector3 direction, float maxDistance = float.PositiveInfinity)
		{
			Vector3 a, b;
			if (!Physics.BodyBox(this, out a, out b)) return new RaycastHit[0];
			return Physics.Sweep((a + b) * 0.5f, (b - a) * 0.5f, direction, maxDistance, -1, false, this).ToArray();
		}

		internal bool Frozen(int i) { return ((int)constraints & (2 << i)) != 0; }
	}

	public struct RaycastHit
	{
		internal Collider col;
		public Collider collider { get { return col; } }
		public Transform transform { get { return col != null ? col.transform : null; } }
		public Rigidbody rigidbody { get { return col != null ? col.attachedRigidbody : null; } }
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
	}

	/// <summary>
	/// Only the collider and rigidbody are filled in, whereas Unity's Collision also carries
	/// contact points and relative velocity.
	/// </summary>
	public class Collision
	{
		public Collider collider { get; private set; }
		public Rigidbody rigidbody { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		internal Collision(Collider other)
		{
			collider = other; rigidbody = other != null ? other.attachedRigidbody : null;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
		const float Slop = 1e-4f, Touch = 1e-3f;

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -5, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			return First(Sweep(origin, Vector3.zero, direction, maxDistance, layerMask, false, null), out hitInfo);
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -5, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			// The sphere is swept as a cube with half size radius, so hits near the cube's corners
			// count here although Unity's sphere would miss them.
			return First(Sweep(origin, new Vector3(radius, radius, radius), direction, maxDistance, layerMask, false, null), out hitInfo);
		}

		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = -5, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			return Sweep(origin, new Vector3(radius, radius, radius), direction, maxDistance, layerMask, true, null).ToArray();
		}

		public static bool CapsuleCast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -5, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			Vector3 r = new Vector3(radius, radius, radius), a = Min(point1, point2) - r, b = Max(point1, point2) + r;
			return First(Sweep((a + b) * 0.5f, (b - a) * 0.5f, direction, maxDistance, layerMask, false, null), out hitInfo);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			var res = new List<Collider>();
			foreach (Collider c in Live(layerMask))
			{
				Vector3 a, b; c.World(out a, out b);
				if ((Max(a, Min(b, position)) - position).sqrMagnitude <= radius * radius) res.Add(c);
			}
			return res.ToArray();
		}

		public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation = default(Quaternion), int layerMask = -1, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			Vector3 e = Vector3.zero;
			if (orientation.x == 0 && orientation.y == 0 && orientation.z == 0) e = Abs(halfExtents);
			else
				for (int i = 0; i < 3; i++) e += Abs(orientation * Set(Vector3.zero, i, C(halfExtents, i)));
			var res = new List<Collider>();
			foreach (Collider c in Live(layerMask))
			{
				Vector3 a, b; c.World(out a, out b);
				if (Near(a, b, center - e, center + e, 0)) res.Add(c);
			}
			return res.ToArray();
		}

		// --- helpers ---
		internal static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(System.Math.Min(a.x, b.x), System.Math.Min(a.y, b.y), System.Math.Min(a.z, b.z)); }
		internal static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(System.Math.Max(a.x, b.x), System.Math.Max(a.y, b.y), System.Math.Max(a.z, b.z)); }
		static Vector3 Abs(Vector3 a) { return new Vector3(System.Math.Abs(a.x), System.Math.Abs(a.y), System.Math.Abs(a.z)); }
		static float C(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
		static Vector3 Set(Vector3 v, int i, float f) { if (i == 0) v.x = f; else if (i == 1) v.y = f; else v.z = f; return v; }
		static bool Near(Vector3 a0, Vector3 a1, Vector3 b0, Vector3 b1, float eps)
		{
			for (int i = 0; i < 3; i++) if (C(a0, i) > C(b1, i) + eps || C(b0, i) > C(a1, i) + eps) return false;
			return true;
		}
		static bool Inside(Vector3 a0, Vector3 a1, Vector3 b0, Vector3 b1)
		{
			for (int i = 0; i < 3; i++) if (C(b1, i) - C(a0, i) <= Slop || C(a1, i) - C(b0, i) <= Slop) return false;
			return true;
		}

		static List<Collider> Live(int mask)
		{
			var res = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
				if (c.enabled && (mask & (1 << c.gameObject.layer)) != 0) res.Add(c);
			return res;
		}

		static bool First(List<RaycastHit> hits, out RaycastHit hit)
		{
			hit = hits.Count > 0 ? hits[0] : new RaycastHit();
			return hits.Count > 0;
		}

		// casts a box of half size h from o along dir against every collider box, nearest first
		internal static List<RaycastHit> Sweep(Vector3 o, Vector3 h, Vector3 dir, float maxDistance, int mask, bool overlaps, Rigidbody skip)
		{
			var res = new List<RaycastHit>();
			float len = dir.magnitude;
			Vector3 d = len > 0 ? dir / len : Vector3.zero;
			foreach (Collider c in Live(mask))
			{
				if (skip != null && c.attachedRigidbody == skip) continue;
				Vector3 a, b; c.World(out a, out b);
				float t0 = float.NegativeInfinity, t1 = float.PositiveInfinity; int ax = -1; bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					float oi = C(o, i), di = C(d, i), lo = C(a, i) - C(h, i), hi = C(b, i) + C(h, i);
					if (System.Math.Abs(di) < 1e-9f) { miss = oi < lo || oi > hi; continue; }
					float p = (lo - oi) / di, q = (hi - oi) / di;
					if (p > q) { float s = p; p = q; q = s; }
					if (p > t0) { t0 = p; ax = i; }
					if (q < t1) t1 = q;
				}
				if (miss || t0 > t1 || t1 < 0 || t0 > maxDistance) continue;
				var hit = new RaycastHit { col = c };
				if (t0 < 0) { if (!overlaps) continue; hit.normal = -d; }
				else
				{
					hit.distance = t0; hit.normal = Set(Vector3.zero, ax, C(d, ax) > 0 ? -1 : 1);
					hit.point = Max(a, Min(b, o + d * t0));
				}
				res.Add(hit);
			}
			res.Sort((x, y) => x.distance.CompareTo(y.distance));
			return res;
		}

		internal static bool BodyBox(Rigidbody rb, out Vector3 a, out Vector3 b)
		{
			a = b = Vector3.zero; bool any = false;
			foreach (Collider c in Live(-1))
			{
				if (c.isTrigger || c.attachedRigidbody != rb) continue;
				Vector3 p, q; c.World(out p, out q);
				if (any) { a = Min(a, p); b = Max(b, q); } else { a = p; b = q; any = true; }
			}
			return any;
		}

		static bool Owned(Collider c, Rigidbody rb)
		{
			if (c.attachedRigidbody == rb) return true;
			for (Transform t = c.transform; t != null; t = t.parent) if (t == rb.transform) return true;
			return false;
		}

		static Dictionary<string, Collider[]> lastPairs = new Dictionary<string, Collider[]>();

		internal static void ResetAll() { lastPairs.Clear(); gravity = new Vector3(0, -9.81f, 0); }

		// one fixed step: move bodies, push them out of solid colliders, then send trigger/collision messages
		internal static void Simulate(float dt)
		{
			Rigidbody[] bodies = Object.FindObjectsOfType<Rigidbody>();
			foreach (Rigidbody rb in bodies)
				if (rb.moveTo.HasValue) { rb.transform.position = rb.moveTo.Value; rb.moveTo = null; }
			foreach (Rigidbody rb in bodies)
				if (!rb.isKinematic) Step(rb, dt);
			Contacts();
		}

		/// <summary>
		/// Bodies only move in a straight line here. There is no rotation, friction or bounce, and
		/// an axis that is blocked just loses its velocity. Unity's solver also applies angular
		/// velocity, friction and restitution.
		/// </summary>
		static void Step(Rigidbody rb, float dt)
		{
			Vector3 v = rb.velocity;
			if (rb.useGravity) v += gravity * dt;
			for (int i = 0; i < 3; i++) if (rb.Frozen(i)) v = Set(v, i, 0);
			Vector3 pos = rb.transform.position, a, b;
			if (!BodyBox(rb, out a, out b)) { rb.velocity = v; rb.transform.position = pos + v * dt; return; }
			var others = new List<Vector3[]>();
			foreach (Collider c in Live(-1))
			{
				if (c.isTrigger || Owned(c, rb)) continue;
				Vector3 p, q; c.World(out p, out q);
				others.Add(new[] { p, q });
			}
			Vector3 shift = Vector3.zero;
			for (int i = 0; i < 3; i++)
			{
				float di = C(v, i) * dt;
				if (di == 0) continue;
				Vector3 a0 = a + shift, b0 = b + shift;
				shift = Set(shift, i, C(shift, i) + di);
				foreach (Vector3[] o in others)
				{
					if (Inside(a0, b0, o[0], o[1]) || !Inside(a + shift, b + shift, o[0], o[1])) continue;
					float back = di > 0 ? C(o[0], i) - C(b + shift, i) : C(o[1], i) - C(a + shift, i);
					shift = Set(shift, i, C(shift, i) + back);
					v = Set(v, i, 0);
				}
			}
			foreach (Vector3[] o in others)
			{
				Vector3 a1 = a + shift, b1 = b + shift;
				if (!Inside(a1, b1, o[0], o[1])) continue;
				float best = float.MaxValue; int ax = -1; float sg = 0;
				for (int i = 0; i < 3; i++)
				{
					if (rb.Frozen(i)) continue;
					float up = C(o[1], i) - C(a1, i), dn = C(b1, i) - C(o[0], i);
					if (up < best) { best = up; ax = i; sg = 1; }
					if (dn < best) { best = dn; ax = i; sg = -1; }
				}
				if (ax < 0) continue;
				shift = Set(shift, ax, C(shift, ax) + sg * best);
				if (C(v, ax) * sg < 0) v = Set(v, ax, 0);
			}
			rb.velocity = v;
			rb.transform.position = pos + shift;
		}

		static string Key(Collider a, Collider b) { return a.GetInstanceID() + ":" + b.GetInstanceID(); }

		static void Contacts()
		{
			var cols = Live(-1);
			var now = new Dictionary<string, Collider[]>();
			var boxes = new Vector3[cols.Count * 2];
			var rbs = new Rigidbody[cols.Count];
			for (int i = 0; i < cols.Count; i++) { cols[i].World(out boxes[2 * i], out boxes[2 * i + 1]); rbs[i] = cols[i].attachedRigidbody; }
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Rigidbody ra = rbs[i], rb = rbs[j];
					if (ra == rb) continue;
					bool trig = cols[i].isTrigger || cols[j].isTrigger;
					// Trigger pairs pass this check even when neither collider has a Rigidbody.
					// Unity sends trigger messages only when at least one collider of the pair has
					// one.
					if (!trig && !(ra != null && !ra.isKinematic) && !(rb != null && !rb.isKinematic)) continue;
					// Contact means the two boxes come within Touch of each other, not Unity's
					// real contact between the shapes.
					if (!Near(boxes[2 * i], boxes[2 * i + 1], boxes[2 * j], boxes[2 * j + 1], Touch)) continue;
					Collider x = cols[i], y = cols[j];
					if (x.GetInstanceID() > y.GetInstanceID()) { x = cols[j]; y = cols[i]; }
					now[Key(x, y)] = new[] { x, y };
				}
			var prev = lastPairs;
			lastPairs = now;
			foreach (var kv in now) Pair(kv.Value, prev.ContainsKey(kv.Key) ? "Stay" : "Enter");
			foreach (var kv in prev) if (!now.ContainsKey(kv.Key)) Pair(kv.Value, "Exit");
		}

		static void Pair(Collider[] p, string when)
		{
			bool trig = p[0].isTrigger || p[1].isTrigger;
			Send(p[0], p[1], trig, when);
			Send(p[1], p[0], trig, when);
		}

		static void Send(Collider self, Collider other, bool trig, string when)
		{
			if (self == null || !self.gameObject.activeInHierarchy) return;
			object arg = trig ? (object)other : new Collision(other);
			string name = (trig ? "OnTrigger" : "OnCollision") + when;
			GameObject go = self.gameObject;
			go.SendMessage(name, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody r = self.attachedRigidbody;
			if (r != null && r.gameObject != go && r.gameObject.activeInHierarchy) r.gameObject.SendMessage(name, arg, SendMessageOptions.DontRequireReceiver);
		}
	}
}
