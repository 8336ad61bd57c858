// Stand-in for the Unity engine (UnityEngine.dll): rigidbodies, sphere and box colliders, trigger enters, raycasts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public class Rigidbody : Component
	{
		float bodyMass = 1f, bodyDrag, bodyAngularDrag = 0.05f;
		bool gravity = true, kinematic;
		[NonSerialized] Vector3 vel, angVel, accel;

		public Vector3 velocity { get { return vel; } set { vel = value; } }
		public Vector3 angularVelocity { get { return angVel; } set { angVel = value; } }
		public float mass { get { return bodyMass; } set { bodyMass = Mathf.Max(value, 1e-7f); } }
		public float drag { get { return bodyDrag; } set { bodyDrag = value; } }
		public bool useGravity { get { return gravity; } set { gravity = value; } }
		public bool isKinematic { get { return kinematic; } set { kinematic = value; } }

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			switch (mode)
			{
				case ForceMode.Force: accel += force / bodyMass; break;
				case ForceMode.Acceleration: accel += force; break;
				case ForceMode.Impulse: vel += force / bodyMass; break;
				case ForceMode.VelocityChange: vel += force; break;
			}
		}
		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.TransformDirection(force), mode); }
		public void AddRelativeForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddRelativeForce(new Vector3(x, y, z), mode); }

		internal void Integrate(float dt)
		{
			if (!kinematic)
			{
				vel += (accel + (gravity ? Physics.gravity : Vector3.zero)) * dt;
				vel *= Mathf.Clamp01(1f - bodyDrag * dt);
				angVel *= Mathf.Clamp01(1f - bodyAngularDrag * dt);
				transform.position += vel * dt;
				float w = angVel.magnitude;
				if (w > 0f) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angVel) * transform.rotation;
			}
			accel = Vector3.zero;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;

		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	// A collider's shape in world space: a sphere (r) or an oriented box (axes a, half sizes h).
	internal struct Shape
	{
		public bool sphere;
		public Vector3 c, h;
		public Vector3[] a;
		public float r, bound;
	}

	public class Collider : Component
	{
		bool enabledFlag = true, trigger;

		public bool enabled { get { return enabledFlag; } set { enabledFlag = value; } }
		public bool isTrigger { get { return trigger; } set { trigger = value; } }

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parentTr)
				{
					Rigidbody rb = t.go.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		internal bool Live { get { return enabledFlag && !destroyed && go.Live && go.activeInHierarchy; } }
		internal virtual Shape World() { return new Shape { sphere = true, c = transform.position }; }
	}

	public class SphereCollider : Collider
	{
		Vector3 centerPos;
		float rad = 0.5f;

		public Vector3 center { get { return centerPos; } set { centerPos = value; } }
		public float radius { get { return rad; } set { rad = value; } }

		internal override Shape World()
		{
			Vector3 s = transform.lossyScale;
			float r = rad * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			return new Shape { sphere = true, c = transform.TransformPoint(centerPos), r = r, bound = r };
		}
	}

	public class BoxCollider : Collider
	{
		Vector3 centerPos, boxSize = Vector3.one;

		public Vector3 center { get { return centerPos; } set { centerPos = value; } }
		public Vector3 size { get { return boxSize; } set { boxSize = value; } }

		internal override Shape World()
		{
			Quaternion q = transform.rotation;
			Vector3 s = transform.lossyScale;
			Vector3 h = new Vector3(Mathf.Abs(boxSize.x * s.x), Mathf.Abs(boxSize.y * s.y), Mathf.Abs(boxSize.z * s.z)) * 0.5f;
			return new Shape
			{
				c = transform.TransformPoint(centerPos), h = h, bound = h.magnitude,
				a = new[] { q * Vector3.right, q * Vector3.up, q * Vector3.forward }
			};
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		internal static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
		static readonly bool[,] ignored = new bool[32, 32];

		// The project's layer collision matrix.
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;
		}

		/// <summary>
		/// Unlike Unity, this step only reports trigger enters: there is no stay or exit message,
		/// and a pair with no trigger is skipped, so solid colliders neither push each other nor
		/// send collision messages.
		/// </summary>
		internal static void Step(float dt)
		{
			foreach (Rigidbody rb in Engine.bodies.ToArray())
				if (!rb.destroyed && rb.gameObject.Live && rb.gameObject.activeInHierarchy) rb.Integrate(dt);

			List<Collider> cs = new List<Collider>();
			foreach (Collider c in Engine.colliders)
				if (c.Live) cs.Add(c);
			Shape[] shapes = new Shape[cs.Count];
			Rigidbody[] rbs = new Rigidbody[cs.Count];
			for (int i = 0; i < cs.Count; i++) { shapes[i] = cs[i].World(); rbs[i] = cs[i].attachedRigidbody; }

			// Sweep along x: only pairs whose bounding spheres overlap on x are tested.
			int[] order = new int[cs.Count];
			for (int i = 0; i < order.Length; i++) order[i] = i;
			Array.Sort(order, (m, n) => (shapes[m].c.x - shapes[m].bound).CompareTo(shapes[n].c.x - shapes[n].bound));
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> enters = new List<(Collider, Collider)>();
			for (int oi = 0; oi < order.Length; oi++)
				for (int oj = oi + 1; oj < order.Length; oj++)
				{
					int i = order[oi], j = order[oj];
					if (shapes[j].c.x - shapes[j].bound > shapes[i].c.x + shapes[i].bound) break;
					if (!cs[i].isTrigger && !cs[j].isTrigger) continue;
					if (rbs[i] == null && rbs[j] == null || rbs[i] == rbs[j]) continue;
					if (ignored[cs[i].gameObject.layer, cs[j].gameObject.layer]) continue;
					if (!Overlap(ref shapes[i], ref shapes[j])) continue;
					(Collider, Collider) key = cs[i].GetInstanceID() < cs[j].GetInstanceID() ? (cs[i], cs[j]) : (cs[j], cs[i]);
					now.Add(key);
					if (!overlaps.Contains(key)) enters.Add(key);
				}
			overlaps = now;
			foreach ((Collider a, Collider b) in enters)
			{
				Notify(a, b);
				Notify(b, a);
			}
		}

		// Unity sends trigger messages to the collider's object and to its rigidbody's object.
		static void Notify(Collider self, Collider other)
		{
			if (!self.Live || !other.Live) return;
			Rigidbody rb = self.attachedRigidbody;
			GameObject[] targets = rb != null && rb.gameObject != self.gameObject
				? new[] { self.gameObject, rb.gameObject } : new[] { self.gameObject };
			foreach (GameObject g in targets)
				foreach (Component c in g.comps.ToArray())
					if (c is MonoBehaviour mb && !mb.destroyed && mb.awoken) Engine.CallTrigger(mb, other);
		}

		internal static bool Overlap(ref Shape a, ref Shape b)
		{
			Vector3 d = b.c - a.c;
			if (d.sqrMagnitude > (a.bound + b.bound) * (a.bound + b.bound)) return false;
			if (a.sphere && b.sphere) return true;
			if (a.sphere || b.sphere)
			{
				Shape s = a.sphere ? a : b, box = a.sphere ? b : a;
				Vector3 p = s.c - box.c;
				float dx = Outside(Vector3.Dot(p, box.a[0]), box.h.x);
				float dy = Outside(Vector3.Dot(p, box.a[1]), box.h.y);
				float dz = Outside(Vector3.Dot(p, box.a[2]), box.h.z);
				return dx * dx + dy * dy + dz * dz <= s.r * s.r;
			}
			// Separating axis test for two oriented boxes.
			float[] ea = { a.h.x, a.h.y, a.h.z }, eb = { b.h.x, b.h.y, b.h.z };
			for (int i = 0; i < 15; i++)
			{
				Vector3 axis = i < 3 ? a.a[i] : i < 6 ? b.a[i - 3] : Vector3.Cross(a.a[(i - 6) / 3], b.a[(i - 6) % 3]);
				if (axis.sqrMagnitude < 1e-8f) continue;
				float ra = 0f, rb = 0f;
				for (int k = 0; k < 3; k++)
				{
					ra += Mathf.Abs(Vector3.Dot(a.a[k], axis)) * ea[k];
					rb += Mathf.Abs(Vector3.Dot(b.a[k], axis)) * eb[k];
				}
				if (Mathf.Abs(Vector3.Dot(d, axis)) > ra + rb) return false;
			}
			return true;
		}

		static float Outside(float v, float h) { return v > h ? v - h : v < -h ? v + h : 0f; }

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = -5)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			bool found = false;
			foreach (Collider c in Engine.colliders)
			{
				if (!c.Live || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Shape s = c.World();
				float t;
				Vector3 n;
				if (!Intersect(ref s, origin, dir, out t, out n) || t > distance || found && t >= hitInfo.distance) continue;
				found = true;
				hitInfo = new RaycastHit { point = origin + dir * t, normal = n, distance = t, collider = c };
			}
			return found;
		}

		// Ray against a shape; rays that start inside a shape do not hit it, as in Unity.
		static bool Intersect(ref Shape s, Vector3 o, Vector3 d, out float t, out Vector3 n)
		{
			t = 0f;
			n = Vector3.zero;
			if (s.sphere)
			{
				Vector3 oc = o - s.c;
				float b = Vector3.Dot(oc, d), cc = oc.sqrMagnitude - s.r * s.r, disc = b * b - cc;
				if (cc < 0f || disc < 0f) return false;
				t = -b - Mathf.Sqrt(disc);
				if (t < 0f) return false;
				n = (o + d * t - s.c).normalized;
				return true;
			}
			Vector3 p = o - s.c;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int face = -1;
			float sign = 1f;
			for (int i = 0; i < 3; i++)
			{
				float h = i == 0 ? s.h.x : i == 1 ? s.h.y : s.h.z;
				float po = Vector3.Dot(p, s.a[i]), dd = Vector3.Dot(d, s.a[i]);
				if (Mathf.Abs(dd) < 1e-9f)
				{
					if (po < -h || po > h) return false;
					continue;
				}
				float t1 = (-h - po) / dd, t2 = (h - po) / dd;
				float sg = -1f;
				if (t1 > t2) { float x = t1; t1 = t2; t2 = x; sg = 1f; }
				if (t1 > tmin) { tmin = t1; face = i; sign = sg; }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			if (tmin < 0f || face < 0) return false;
			t = tmin;
			n = s.a[face] * sign;
			return true;
		}
	}
}
