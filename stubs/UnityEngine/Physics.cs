// Stand-in for the Unity engine: plain physics. Rigidbodies integrate velocity with Unity's drag each fixed step;
// sphere and box colliders (boxes axis-aligned in world space) report OnCollisionEnter/Stay/Exit; two moving spheres
// exchange their velocity components along the contact normal. Physics.SphereCast/Raycast test the colliders, and a
// collider that already overlaps the cast at its start is a hit at distance 0. No gravity, friction or joints.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public enum RigidbodyInterpolation
	{
		None = 0,
		Interpolate = 1,
		Extrapolate = 2
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public bool isKinematic { get; set; }
		public RigidbodyInterpolation interpolation { get; set; }
	}

	public class Collider : Component
	{
		bool m_enabled = true;

		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }

		// The Rigidbody on this object or the nearest parent.
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		// World-space AABB (boxes) or centre and radius (spheres).
		internal virtual bool IsSphere { get { return false; } }
		internal virtual void GetSphere(out Vector3 centre, out float radius) { centre = transform.position; radius = 0f; }
		internal virtual void GetBox(out Vector3 min, out Vector3 max) { min = max = transform.position; }
	}

	public class SphereCollider : Collider
	{
		public float radius { get; set; } = 0.5f;
		public Vector3 center { get; set; }

		internal override bool IsSphere { get { return true; } }
		internal override void GetSphere(out Vector3 c, out float r)
		{
			c = transform.TransformPoint(center);
			Vector3 s = transform.lossyScale;
			r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
		public Vector3 center { get; set; }

		// The world AABB of the box's eight corners.
		internal override void GetBox(out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			Vector3 h = size * 0.5f;
			for (int i = 0; i < 8; i++)
			{
				Vector3 p = transform.TransformPoint(center + new Vector3((i & 1) != 0 ? h.x : -h.x, (i & 2) != 0 ? h.y : -h.y, (i & 4) != 0 ? h.z : -h.z));
				min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
				max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
			}
		}
	}

	public class Collision
	{
		readonly Collider m_collider;
		readonly Rigidbody m_rigidbody;
		readonly Vector3 m_relativeVelocity;

		internal Collision(Collider collider, Rigidbody rigidbody, Vector3 relativeVelocity)
		{
			m_collider = collider;
			m_rigidbody = rigidbody;
			m_relativeVelocity = relativeVelocity;
		}

		public Collider collider { get { return m_collider; } }
		public Rigidbody rigidbody { get { return m_rigidbody; } }
		public GameObject gameObject { get { return m_rigidbody != null ? m_rigidbody.gameObject : m_collider.gameObject; } }
		public Transform transform { get { return m_rigidbody != null ? m_rigidbody.transform : m_collider.transform; } }
		public Vector3 relativeVelocity { get { return m_relativeVelocity; } }
	}

	public struct RaycastHit
	{
		internal Collider m_collider;

		public Collider collider { get { return m_collider; } }
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Transform transform { get { return m_collider == null ? null : m_collider.transform; } }
		public Rigidbody rigidbody { get { return m_collider == null ? null : m_collider.attachedRigidbody; } }
	}

	public struct LayerMask
	{
		int m_mask;

		public int value { get { return m_mask; } set { m_mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_mask; }
		public static implicit operator LayerMask(int value) { LayerMask m; m.m_mask = value; return m; }

		// Unity's built-in layers; user layers are not named here.
		public static int NameToLayer(string layerName)
		{
			switch (layerName)
			{
				case "Default": return 0;
				case "TransparentFX": return 1;
				case "Ignore Raycast": return 2;
				case "Water": return 4;
				default: return -1;
			}
		}
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 4;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = -1;

		struct Pair
		{
			public Collider a, b;
		}

		sealed class PairComparer : IEqualityComparer<Pair>
		{
			public bool Equals(Pair x, Pair y) { return ReferenceEquals(x.a, y.a) && ReferenceEquals(x.b, y.b); }
			public int GetHashCode(Pair p) { return RuntimeHelpers.GetHashCode(p.a) * 31 + RuntimeHelpers.GetHashCode(p.b); }
		}

		static List<Pair> contacts = new List<Pair>();
		static HashSet<Pair> contactSet = new HashSet<Pair>(new PairComparer());

		internal static void Reset()
		{
			contacts = new List<Pair>();
			contactSet = new HashSet<Pair>(new PairComparer());
		}

		static List<Collider> ActiveColliders(int layerMask)
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Engine.Live())
			{
				if (((1 << go.layer) & layerMask) == 0 || !go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					Collider col = c as Collider;
					if (col != null && col.enabled && !col.destroyed) list.Add(col);
				}
			}
			return list;
		}

		// One fixed step: move the bodies, then report the contacts.
		internal static void Step(float dt)
		{
			foreach (GameObject go in Engine.Live())
			{
				if (!go.activeInHierarchy) continue;
				Rigidbody rb = go.GetComponent<Rigidbody>();
				if (rb == null || rb.isKinematic) continue;
				rb.velocity = rb.velocity * Mathf.Max(0f, 1f - rb.drag * dt);
				rb.angularVelocity = rb.angularVelocity * Mathf.Max(0f, 1f - rb.angularDrag * dt);
				go.transform.position = go.transform.position + rb.velocity * dt;
			}

			List<Collider> cols = ActiveColliders(AllLayers);
			List<Pair> now = new List<Pair>();
			HashSet<Pair> nowSet = new HashSet<Pair>(new PairComparer());
			for (int i = 0; i < cols.Count; i++)
			{
				Rigidbody ri = cols[i].attachedRigidbody;
				for (int j = i + 1; j < cols.Count; j++)
				{
					Rigidbody rj = cols[j].attachedRigidbody;
					if (ri == rj && ri != null) continue;
					if ((ri == null || ri.isKinematic) && (rj == null || rj.isKinematic)) continue;
					if (!Overlap(cols[i], cols[j])) continue;
					Pair p = new Pair { a = cols[i], b = cols[j] };
					now.Add(p);
					nowSet.Add(p);
				}
			}

			List<Pair> before = contacts;
			HashSet<Pair> beforeSet = contactSet;
			contacts = now;
			contactSet = nowSet;
			foreach (Pair p in before)
				if (!nowSet.Contains(p) && !p.a.destroyed && !p.b.destroyed) Send(p, "OnCollisionExit");
			foreach (Pair p in now)
			{
				if (p.a.destroyed || p.b.destroyed) continue;
				if (beforeSet.Contains(p)) Send(p, "OnCollisionStay");
				else
				{
					Vector3 rel = Velocity(p.a) - Velocity(p.b);
					Bounce(p);
					Send(p, "OnCollisionEnter", rel);
				}
			}
		}

		static Vector3 Velocity(Collider c)
		{
			Rigidbody rb = c.attachedRigidbody;
			return rb == null ? Vector3.zero : rb.velocity;
		}

		// Equal masses: two approaching spheres swap their velocity components along the line of centres.
		static void Bounce(Pair p)
		{
			if (!p.a.IsSphere || !p.b.IsSphere) return;
			Rigidbody ra = p.a.attachedRigidbody, rb = p.b.attachedRigidbody;
			if (ra == null || rb == null || ra.isKinematic || rb.isKinematic) return;
			Vector3 ca, cb;
			float r;
			p.a.GetSphere(out ca, out r);
			p.b.GetSphere(out cb, out r);
			Vector3 n = Vector3.Normalize(ca - cb);
			if (n == Vector3.zero) return;
			float va = Vector3.Dot(ra.velocity, n), vb = Vector3.Dot(rb.velocity, n);
			if (va - vb >= 0f) return;
			ra.velocity = ra.velocity + (vb - va) * n;
			rb.velocity = rb.velocity + (va - vb) * n;
		}

		static void Send(Pair p, string message, Vector3? relative = null)
		{
			Vector3 rel = relative ?? Velocity(p.a) - Velocity(p.b);
			Rigidbody ra = p.a.attachedRigidbody, rb = p.b.attachedRigidbody;
			SendTo(p.a, ra, message, new Collision(p.b, rb, rel));
			SendTo(p.b, rb, message, new Collision(p.a, ra, -rel));
		}

		static void SendTo(Collider self, Rigidbody body, string message, Collision collision)
		{
			Engine.SendCollisionMessage(self.gameObject, message, collision);
			if (body != null && body.gameObject != self.gameObject) Engine.SendCollisionMessage(body.gameObject, message, collision);
		}

		static bool Overlap(Collider a, Collider b)
		{
			if (a.IsSphere && b.IsSphere)
			{
				Vector3 ca, cb;
				float ra, rb;
				a.GetSphere(out ca, out ra);
				b.GetSphere(out cb, out rb);
				return (ca - cb).sqrMagnitude < (ra + rb) * (ra + rb);
			}
			if (a.IsSphere || b.IsSphere)
			{
				Collider s = a.IsSphere ? a : b, box = a.IsSphere ? b : a;
				Vector3 c, min, max;
				float r;
				s.GetSphere(out c, out r);
				box.GetBox(out min, out max);
				return (c - Closest(c, min, max)).sqrMagnitude < r * r;
			}
			Vector3 amin, amax, bmin, bmax;
			a.GetBox(out amin, out amax);
			b.GetBox(out bmin, out bmax);
			return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
		}

		static Vector3 Closest(Vector3 p, Vector3 min, Vector3 max)
		{
			return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(origin, 0f, direction, out hitInfo, distance, layerMask);
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(origin, radius, direction, out hitInfo, distance, layerMask);
		}

		// The nearest hit; an overlap at the start is a hit at distance 0; a zero direction only tests the overlap.
		static bool Cast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 d = Vector3.Normalize(direction);
			bool sweep = d.sqrMagnitude > 0f;
			bool found = false;
			foreach (Collider c in ActiveColliders(layerMask))
			{
				RaycastHit h;
				if (!Start(origin, radius, d, c, out h) && !(sweep && Sweep(origin, radius, d, distance, c, out h))) continue;
				if (found && h.distance >= hitInfo.distance) continue;
				h.m_collider = c;
				hitInfo = h;
				found = true;
			}
			return found;
		}

		static bool Start(Vector3 o, float r, Vector3 d, Collider c, out RaycastHit h)
		{
			h = new RaycastHit();
			if (c.IsSphere)
			{
				Vector3 centre;
				float R;
				c.GetSphere(out centre, out R);
				Vector3 off = o - centre;
				if (off.sqrMagnitude >= (R + r) * (R + r)) return false;
				Vector3 n = Vector3.Normalize(off);
				if (n == Vector3.zero) n = d == Vector3.zero ? Vector3.up : -d;
				h.normal = n;
				h.point = centre + n * R;
				return true;
			}
			Vector3 min, max;
			c.GetBox(out min, out max);
			Vector3 p = Closest(o, min, max);
			bool inside = o.x > min.x && o.x < max.x && o.y > min.y && o.y < max.y && o.z > min.z && o.z < max.z;
			if (!inside)
			{
				if ((o - p).sqrMagnitude >= r * r) return false;
				h.normal = Vector3.Normalize(o - p);
				h.point = p;
				return true;
			}
			// Inside: the nearest face.
			float[] gaps = { o.x - min.x, max.x - o.x, o.y - min.y, max.y - o.y, o.z - min.z, max.z - o.z };
			int k = 0;
			for (int i = 1; i < 6; i++) if (gaps[i] < gaps[k]) k = i;
			Vector3 axis = k < 2 ? Vector3.right : (k < 4 ? Vector3.up : Vector3.forward);
			float sign = (k & 1) == 0 ? -1f : 1f;
			h.normal = axis * sign;
			h.point = o + h.normal * gaps[k];
			return true;
		}

		static bool Sweep(Vector3 o, float r, Vector3 d, float distance, Collider c, out RaycastHit h)
		{
			h = new RaycastHit();
			if (c.IsSphere)
			{
				Vector3 centre;
				float R;
				c.GetSphere(out centre, out R);
				Vector3 m = o - centre;
				float b = Vector3.Dot(m, d), cc = m.sqrMagnitude - (R + r) * (R + r);
				if (cc > 0f && b > 0f) return false;
				float disc = b * b - cc;
				if (disc < 0f) return false;
				float t = Mathf.Max(0f, -b - Mathf.Sqrt(disc));
				if (t > distance) return false;
				Vector3 n = Vector3.Normalize(o + d * t - centre);
				h.distance = t;
				h.normal = n;
				h.point = centre + n * R;
				return true;
			}
			Vector3 min, max;
			c.GetBox(out min, out max);
			Vector3 gmin = min - Vector3.one * r, gmax = max + Vector3.one * r;
			float tEnter = float.NegativeInfinity, tExit = float.PositiveInfinity;
			int enterAxis = -1;
			for (int i = 0; i < 3; i++)
			{
				float oi = i == 0 ? o.x : (i == 1 ? o.y : o.z), di = i == 0 ? d.x : (i == 1 ? d.y : d.z);
				float lo = i == 0 ? gmin.x : (i == 1 ? gmin.y : gmin.z), hi = i == 0 ? gmax.x : (i == 1 ? gmax.y : gmax.z);
				if (di == 0f)
				{
					if (oi <= lo || oi >= hi) return false;
					continue;
				}
				float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
				if (t1 > tEnter) { tEnter = t1; enterAxis = i; }
				if (t2 < tExit) tExit = t2;
			}
			if (enterAxis < 0 || tEnter > tExit || tEnter < 0f || tEnter > distance) return false;
			float dAxis = enterAxis == 0 ? d.x : (enterAxis == 1 ? d.y : d.z);
			Vector3 normal = (enterAxis == 0 ? Vector3.right : (enterAxis == 1 ? Vector3.up : Vector3.forward)) * (dAxis > 0f ? -1f : 1f);
			h.distance = tEnter;
			h.normal = normal;
			h.point = Closest(o + d * tEnter, min, max);
			return true;
		}
	}
}
