// Stand-in for Unity's physics: box and mesh colliders as boxes, a plain Rigidbody, raycasts, and per-frame trigger and collision messages on overlap of world boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center, extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
		public Vector3 min => center - extents;
		public Vector3 max => center + extents;
		public void SetMinMax(Vector3 min, Vector3 max) { extents = (max - min) * 0.5f; center = min + extents; }
		public void Encapsulate(Vector3 p) => SetMinMax(Vector3.Min(min, p), Vector3.Max(max, p));
		public bool Intersects(Bounds b) => min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
	}

	public struct Ray
	{
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 origin { get; }
		public Vector3 direction { get; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public float distance { get; internal set; }
	}

	/// <summary>The game's 2D casts hit the 3D colliders' boxes projected on x, y.</summary>
	public struct RaycastHit2D
	{
		public Collider collider { get; internal set; }
		public float distance { get; internal set; }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject => collider.gameObject;
		/// <summary>The other's rigidbody's transform if it has one, else its collider's.</summary>
		public Transform transform { get { var rb = collider.attachedRigidbody; return rb ? rb.transform : collider.transform; } }
		public ContactPoint[] contacts { get; internal set; }
	}

	public class Collider : Component
	{
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		public bool isTrigger { get; set; }
		public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
		/// <summary>World axis-aligned box around the collider's box turned by its transform.</summary>
		public Bounds bounds
		{
			get
			{
				Bounds local = LocalBox(), b = new Bounds();
				Matrix4x4 m = transform.localToWorldMatrix;
				for (int i = 0; i < 8; i++)
				{
					Vector3 c = m.MultiplyPoint3x4(local.center + Vector3.Scale(local.extents, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1)));
					if (i == 0) b = new Bounds(c, Vector3.zero); else b.Encapsulate(c);
				}
				return b;
			}
		}
		internal virtual Bounds LocalBox() => new Bounds(Vector3.zero, Vector3.zero);
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override Bounds LocalBox() => new Bounds(center, size);
	}

	/// <summary>Treated as the box around its mesh's vertices.</summary>
	public class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }
		internal override Bounds LocalBox()
		{
			var v = sharedMesh ? sharedMesh.vertices : null;
			if (v == null || v.Length == 0) return base.LocalBox();
			var b = new Bounds(v[0], Vector3.zero);
			foreach (var p in v) b.Encapsulate(p);
			return b;
		}
	}

	public enum ForceMode { Force = 0, Impulse = 1 }

	public enum RigidbodyConstraints { None = 0, FreezeRotation = 112 }

	/// <summary>
	/// A body (mass 1) moved by its velocity each step; once set moving, gravity pulls it back to the
	/// height it started from, where it slides to rest. No collision response.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool isKinematic { get; set; }
		public RigidbodyConstraints constraints { get; set; }
		public Vector3 centerOfMass { get; set; }
		Vector3 m_Accel, m_AngularVelocity;
		bool m_Moving;
		float m_RestY;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Force) m_Accel += force; else velocity += force;
		}
		// The game only spins bodies by impulses.
		public void AddTorque(Vector3 torque, ForceMode mode) { m_AngularVelocity += torque; }

		internal void Step(float dt)
		{
			Vector3 v = velocity + m_Accel * dt, w = m_AngularVelocity;
			m_Accel = Vector3.zero;
			if (isKinematic) { m_Moving = false; return; }
			if (constraints == RigidbodyConstraints.FreezeRotation) w = Vector3.zero;
			// Unity's default top spin, in radians per second.
			if (w.magnitude > 7) w = w.normalized * 7;
			if (!m_Moving)
			{
				if (v == Vector3.zero && w == Vector3.zero) { velocity = m_AngularVelocity = Vector3.zero; return; }
				m_Moving = true;
				m_RestY = transform.position.y;
			}
			v += new Vector3(0, -9.81f, 0) * dt;
			Vector3 p = transform.position + v * dt;
			if (p.y <= m_RestY && v.y <= 0)
			{
				p.y = m_RestY;
				v = new Vector3(v.x, 0, v.z) * Math.Max(0, 1 - 2 * dt);
				w = Vector3.zero;
				if (v.sqrMagnitude < 0.01f) { v = Vector3.zero; m_Moving = false; }
			}
			transform.position = p;
			if (w != Vector3.zero) transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * transform.rotation;
			velocity = v;
			m_AngularVelocity = w;
		}
	}

	public static class Physics
	{
		static readonly bool[,] s_Ignore = new bool[32, 32];
		static Dictionary<(Collider, Collider), bool> s_Pairs = new Dictionary<(Collider, Collider), bool>();

		static void ResetStatics()
		{
			Array.Clear(s_Ignore);
			s_Pairs.Clear();
		}

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) { s_Ignore[layer1, layer2] = s_Ignore[layer2, layer1] = ignore; }

		internal static List<Collider> Live()
		{
			var list = new List<Collider>();
			foreach (var c in Object.FindObjectsOfType<Collider>()) if (c.enabled) list.Add(c);
			return list;
		}

		// Slab test of a ray against a box; the entry distance (0 when starting inside), or -1.
		internal static float Cast(Vector3 o, Vector3 d, Vector3 min, Vector3 max, int axes)
		{
			float t0 = 0, t1 = float.PositiveInfinity;
			for (int i = 0; i < axes; i++)
			{
				if (Math.Abs(d[i]) < 1e-12f) { if (o[i] < min[i] || o[i] > max[i]) return -1; continue; }
				float a = (min[i] - o[i]) / d[i], b = (max[i] - o[i]) / d[i];
				t0 = Math.Max(t0, Math.Min(a, b));
				t1 = Math.Min(t1, Math.Max(a, b));
				if (t0 > t1) return -1;
			}
			return t0;
		}

		/// <summary>
		/// Every hit within maxDistance; each box is tested in its collider's own space, so turned boxes
		/// are exact. As in Unity, a collider holding the ray's origin is not hit, and layer 2 (Ignore
		/// Raycast) is skipped.
		/// </summary>
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity)
		{
			var hits = new List<RaycastHit>();
			foreach (var c in Live())
			{
				if (c.gameObject.layer == 2) continue;
				Matrix4x4 inv = c.transform.localToWorldMatrix.inverse;
				Bounds box = c.LocalBox();
				float t = Cast(inv.MultiplyPoint3x4(ray.origin), inv.MultiplyVector(ray.direction), box.min, box.max, 3);
				if (t > 0 && t <= maxDistance) hits.Add(new RaycastHit { collider = c, distance = t });
			}
			return hits.ToArray();
		}
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity) =>
			RaycastAll(new Ray(origin, direction), maxDistance);

		/// <summary>The nearest of RaycastAll's hits.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
		{
			hitInfo = new RaycastHit();
			foreach (var h in RaycastAll(ray, maxDistance))
				if (!hitInfo.collider || h.distance < hitInfo.distance) hitInfo = h;
			return hitInfo.collider;
		}

		/// <summary>
		/// One physics step: bodies move, then every pair of enabled colliders on active objects whose
		/// world boxes overlap (not on the same root, not on ignored layers) gets OnTriggerEnter when
		/// either is a trigger, else OnCollisionEnter, once per new overlap; a trigger pair that no
		/// longer overlaps (moved, disabled, inactive or destroyed) gets OnTriggerExit. Each collider's
		/// object, and its rigidbody's object if other, receives the message.
		/// </summary>
		public static void Simulate(float step)
		{
			if (step <= 0) return;
			foreach (var rb in Object.FindObjectsOfType<Rigidbody>()) rb.Step(step);
			var cols = Live();
			var boxes = cols.ConvertAll(c => c.bounds);
			var now = new Dictionary<(Collider, Collider), bool>();
			var sends = new List<Action>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					if (!boxes[i].Intersects(boxes[j]) || s_Ignore[a.gameObject.layer, b.gameObject.layer] || a.transform.root == b.transform.root) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					now[(a, b)] = trigger;
					if (s_Pairs.Remove((a, b)) || s_Pairs.Remove((b, a))) continue;
					if (trigger) sends.Add(() => { Send(a, "OnTriggerEnter", b); Send(b, "OnTriggerEnter", a); });
					else
					{
						Vector3 p = (Vector3.Max(boxes[i].min, boxes[j].min) + Vector3.Min(boxes[i].max, boxes[j].max)) * 0.5f;
						sends.Add(() => { Send(a, "OnCollisionEnter", Hit(b, p)); Send(b, "OnCollisionEnter", Hit(a, p)); });
					}
				}
			foreach (var gone in s_Pairs)
				if (gone.Value) sends.Add(() => { Send(gone.Key.Item1, "OnTriggerExit", gone.Key.Item2); Send(gone.Key.Item2, "OnTriggerExit", gone.Key.Item1); });
			s_Pairs = now;
			foreach (var send in sends) send();
		}

		static Collision Hit(Collider other, Vector3 p) => new Collision { collider = other, contacts = new[] { new ContactPoint { point = p } } };

		static void Send(Collider c, string message, object arg)
		{
			var go = c.gameObject;
			if (!c || !go || !go.activeInHierarchy) return;
			go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			var rb = c.attachedRigidbody;
			if (rb && rb.gameObject != go) rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}
	}

	public static class Physics2D
	{
		/// <summary>Hits sorted by distance; a zero direction gives the boxes holding the origin.</summary>
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
		{
			var hits = new List<RaycastHit2D>();
			Vector2 d = direction.normalized;
			foreach (var c in Physics.Live())
			{
				Bounds b = c.bounds;
				float t = Physics.Cast(origin, d, b.min, b.max, 2);
				if (t >= 0) hits.Add(new RaycastHit2D { collider = c, distance = t });
			}
			hits.Sort((p, q) => p.distance.CompareTo(q.distance));
			return hits.ToArray();
		}
	}
}
