// Stand-in for the Unity engine: plain physics. Rigidbodies integrate velocity with Unity's drag each fixed step;
// sphere and box colliders (boxes axis-aligned in world space) report OnCollisionEnter/Stay/Exit; two moving spheres
// exchange their velocity components along the contact normal; a moving sphere inside a kinematic one is pushed out
// along the line of centres (Unity's depenetration). Physics.SphereCast/Raycast test the colliders, and a
// collider that already overlaps the cast at its start is a hit at distance 0; CheckSphere tests that overlap
// alone. No gravity, friction or joints.
// As in the game, a collider's rigidbody is on its own object, and only spheres (the balls) have rigidbodies.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public enum RigidbodyInterpolation
	{
		None = 0,
		Interpolate = 1
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public bool isKinematic { get; set; }
		/// <summary>
		/// Interpolation is only stored in this stub; Unity smooths a body's drawn position between
		/// physics steps when it is set to Interpolate.
		/// </summary>
		public RigidbodyInterpolation interpolation { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class SphereCollider : Collider
	{
		public float radius { get; set; } = 0.5f;

		// World centre and radius (scaled by the largest axis of the object's scale).
		internal void GetSphere(out Vector3 c, out float r)
		{
			c = transform.position;
			Vector3 s = transform.lossyScale;
			r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;

		// The world AABB of the box's eight corners.
		internal void GetBox(out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			Vector3 h = size * 0.5f;
			for (int i = 0; i < 8; i++)
			{
				Vector3 p = transform.TransformPoint(new Vector3((i & 1) != 0 ? h.x : -h.x, (i & 2) != 0 ? h.y : -h.y, (i & 4) != 0 ? h.z : -h.z));
				min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
				max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
			}
		}
	}

	public class Collision
	{
		readonly Collider m_collider;
		readonly Vector3 m_relativeVelocity;

		internal Collision(Collider collider, Vector3 relativeVelocity)
		{
			m_collider = collider;
			m_relativeVelocity = relativeVelocity;
		}

		public Collider collider { get { return m_collider; } }
		public GameObject gameObject { get { return m_collider.gameObject; } }
		public Transform transform { get { return m_collider.transform; } }
		public Vector3 relativeVelocity { get { return m_relativeVelocity; } }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
	}

	public struct LayerMask
	{
		int m_mask;

		public int value { get { return m_mask; } }

		public static implicit operator int(LayerMask mask) { return mask.m_mask; }
		public static implicit operator LayerMask(int value) { LayerMask m; m.m_mask = value; return m; }

		// Only the layer the game asks for by name.
		public static int NameToLayer(string layerName)
		{
			// Every name but "Default" gives -1 in this stub, while Unity returns the index of any
			// defined layer, such as 2 for "Ignore Raycast".
			return layerName == "Default" ? 0 : -1;
		}
	}

	public static class Physics
	{
		// Every layer but Unity's "Ignore Raycast" (2).
		public const int DefaultRaycastLayers = ~(1 << 2);

		struct Pair
		{
			public Collider a, b;
		}

		sealed class PairComparer : IEqualityComparer<Pair>
		{
			public bool Equals(Pair x, Pair y) { return ReferenceEquals(x.a, y.a) && ReferenceEquals(x.b, y.b); }
			public int GetHashCode(Pair p) { return RuntimeHelpers.GetHashCode(p.a) * 31 + RuntimeHelpers.GetHashCode(p.b); }
		}

		const float SKIN = 0.001f;    // kept between separated spheres, so they no longer overlap
		static List<Pair> contacts = new List<Pair>();
		static HashSet<Pair> contactSet = new HashSet<Pair>(new PairComparer());

		static List<Collider> ActiveColliders(int layerMask)
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Engine.SceneObjects)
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
			foreach (GameObject go in Engine.SceneObjects)
			{
				if (!go.activeInHierarchy) continue;
				Rigidbody rb = go.GetComponent<Rigidbody>();
				if (rb == null || rb.isKinematic) continue;
				rb.velocity = rb.velocity * Mathf.Max(0f, 1f - rb.drag * dt);
				// In this stub, angular velocity is only damped and never turns the object, while
				// Unity rotates a body by its angular velocity each step.
				rb.angularVelocity = rb.angularVelocity * Mathf.Max(0f, 1f - rb.angularDrag * dt);
				go.transform.position = go.transform.position + rb.velocity * dt;
			}

			// Pairs with at least one moving body.
			List<Collider> cols = ActiveColliders(~0);
			List<Pair> now = new List<Pair>();
			HashSet<Pair> nowSet = new HashSet<Pair>(new PairComparer());
			for (int i = 0; i < cols.Count; i++)
			{
				Rigidbody ri = cols[i].rigidbody;
				for (int j = i + 1; j < cols.Count; j++)
				{
					Rigidbody rj = cols[j].rigidbody;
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
				if (!nowSet.Contains(p) && !p.a.destroyed && !p.b.destroyed) Send(p, "OnCollisionExit", Velocity(p.a) - Velocity(p.b));
			foreach (Pair p in now)
			{
				if (p.a.destroyed || p.b.destroyed) continue;
				Vector3 rel = Velocity(p.a) - Velocity(p.b);
				if (beforeSet.Contains(p)) Send(p, "OnCollisionStay", rel);
				else
				{
					Bounce(p);
					Send(p, "OnCollisionEnter", rel);
				}
				Separate(p);
			}
		}

		static Vector3 Velocity(Collider c)
		{
			Rigidbody rb = c.rigidbody;
			return rb == null ? Vector3.zero : rb.velocity;
		}

		// Equal masses: two approaching spheres swap their velocity components along the line of centres.
		static void Bounce(Pair p)
		{
			SphereCollider sa = p.a as SphereCollider, sb = p.b as SphereCollider;
			Rigidbody ra = p.a.rigidbody, rb = p.b.rigidbody;
			if (sa == null || sb == null || ra == null || rb == null || ra.isKinematic || rb.isKinematic) return;
			Vector3 ca, cb;
			float r;
			sa.GetSphere(out ca, out r);
			sb.GetSphere(out cb, out r);
			Vector3 n = Vector3.Normalize(ca - cb);
			float va = Vector3.Dot(ra.velocity, n), vb = Vector3.Dot(rb.velocity, n);
			if (va - vb >= 0f) return;
			ra.velocity = ra.velocity + (vb - va) * n;
			rb.velocity = rb.velocity + (va - vb) * n;
		}

		// A non-kinematic sphere overlapping a kinematic one moves out along the line of centres, until they touch.
		static void Separate(Pair p)
		{
			SphereCollider sa = p.a as SphereCollider, sb = p.b as SphereCollider;
			Rigidbody ra = p.a.rigidbody, rb = p.b.rigidbody;
			if (sa == null || sb == null || ra == null || rb == null || ra.isKinematic == rb.isKinematic) return;
			if (ra.isKinematic) { SphereCollider s = sa; sa = sb; sb = s; }
			Vector3 ca, cb;
			float rA, rB;
			sa.GetSphere(out ca, out rA);
			sb.GetSphere(out cb, out rB);
			Vector3 n = Vector3.Normalize(ca - cb);
			if (n == Vector3.zero) n = Vector3.up;
			sa.transform.position = cb + n * (rA + rB + SKIN);
		}

		static void Send(Pair p, string message, Vector3 rel)
		{
			Engine.SendCollisionMessage(p.a.gameObject, message, new Collision(p.b, rel));
			Engine.SendCollisionMessage(p.b.gameObject, message, new Collision(p.a, -rel));
		}

		// Sphere-sphere or sphere-box: a pair always holds a sphere, as only the balls move.
		static bool Overlap(Collider a, Collider b)
		{
			SphereCollider s = a as SphereCollider, t = b as SphereCollider;
			Vector3 c;
			float r;
			if (s != null && t != null)
			{
				Vector3 ct;
				float rt;
				s.GetSphere(out c, out r);
				t.GetSphere(out ct, out rt);
				return (c - ct).sqrMagnitude < (r + rt) * (r + rt);
			}
			if (s == null) { s = t; b = a; }
			s.GetSphere(out c, out r);
			Vector3 min, max;
			((BoxCollider)b).GetBox(out min, out max);
			return (c - Closest(c, min, max)).sqrMagnitude < r * r;
		}

		static Vector3 Closest(Vector3 p, Vector3 min, Vector3 max)
		{
			return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			return Cast(origin, 0f, direction, out hitInfo, distance, DefaultRaycastLayers);
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask = DefaultRaycastLayers)
		{
			return Cast(origin, radius, direction, out hitInfo, distance, layerMask);
		}

		public static bool CheckSphere(Vector3 position, float radius)
		{
			RaycastHit hitInfo;
			return Cast(position, radius, Vector3.zero, out hitInfo, 0f, DefaultRaycastLayers);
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
				// Here a collider that already contains the ray origin, or that the cast sphere
				// already overlaps, counts as a hit at distance 0, while Unity's Raycast and
				// SphereCast do not report colliders they start inside.
				if (!OverlapAtStart(origin, radius, d, c, out h) && !(sweep && Sweep(origin, radius, d, distance, c, out h))) continue;
				if (found && h.distance >= hitInfo.distance) continue;
				h.collider = c;
				hitInfo = h;
				found = true;
			}
			return found;
		}

		static bool OverlapAtStart(Vector3 o, float r, Vector3 d, Collider c, out RaycastHit h)
		{
			h = new RaycastHit();
			SphereCollider sphere = c as SphereCollider;
			if (sphere != null)
			{
				Vector3 centre;
				float R;
				sphere.GetSphere(out centre, out R);
				Vector3 off = o - centre;
				if (off.sqrMagnitude >= (R + r) * (R + r)) return false;
				Vector3 n = Vector3.Normalize(off);
				if (n == Vector3.zero) n = d == Vector3.zero ? Vector3.up : -d;
				h.normal = n;
				h.point = centre + n * R;
				return true;
			}
			Vector3 min, max;
			((BoxCollider)c).GetBox(out min, out max);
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
			SphereCollider sphere = c as SphereCollider;
			if (sphere != null)
			{
				Vector3 centre;
				float R;
				sphere.GetSphere(out centre, out R);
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
			((BoxCollider)c).GetBox(out min, out max);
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
