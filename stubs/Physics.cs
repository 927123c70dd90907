// Plain stand-in for Unity's physics: oriented box and sphere colliders, rigidbodies that
// integrate their velocity, enter events after each fixed step, and raycasts. No solver, nothing drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody
		{
			get { for (var t = transform; t != null; t = t.parent) { var r = t.GetComponent<Rigidbody>(); if (r != null) return r; } return null; }
		}
		internal virtual Shape World() { return new Shape { c = transform.position, sphere = true }; }
	}

	/// <summary>A collider in world space: an oriented box (centre, axes, half sizes) or a sphere.</summary>
	struct Shape
	{
		public Vector3 c, h;
		public Vector3[] axes;
		public float r;
		public bool sphere;
		public Transform root;
		public bool body;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Shape World()
		{
			var q = transform.rotation;
			var s = transform.lossyScale;
			return new Shape
			{
				c = transform.TransformPoint(center), axes = new[] { q * Vector3.right, q * Vector3.up, q * Vector3.forward },
				h = new Vector3(Mathf.Abs(s.x * size.x), Mathf.Abs(s.y * size.y), Mathf.Abs(s.z * size.z)) * 0.5f
			};
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Shape World()
		{
			var s = transform.lossyScale;
			return new Shape { c = transform.TransformPoint(center), r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)), sphere = true };
		}
	}

	/// <summary>
	/// Inherits the base shape, a sphere of radius zero at its transform; Unity's wheel collider
	/// instead casts along its suspension and applies tyre friction.
	/// </summary>
	public class WheelCollider : Collider { }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float drag, angularDrag = 0.05f, mass = 1;
		public bool useGravity = true, isKinematic;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity += mode == ForceMode.VelocityChange ? force : mode == ForceMode.Impulse ? force / mass : force * Time.fixedDeltaTime / (mode == ForceMode.Force ? mass : 1);
		}
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		/// <summary>
		/// Every mode except VelocityChange is scaled by the fixed step and divided by mass here,
		/// whereas Unity divides torque by the inertia tensor, applies Impulse without the time
		/// step and Acceleration without mass.
		/// </summary>
		public void AddTorque(Vector3 torque, ForceMode mode) { angularVelocity += mode == ForceMode.VelocityChange ? torque : torque * Time.fixedDeltaTime / mass; }

		/// <summary>
		/// Only moves the transform: nothing stops a body at another collider, unlike Unity, which
		/// resolves contacts.
		/// </summary>
		internal void Integrate(float dt)
		{
			if (isKinematic) return;
			if (useGravity) velocity += Physics.gravity * dt;
			velocity *= Mathf.Clamp01(1 - drag * dt);
			angularVelocity *= Mathf.Clamp01(1 - angularDrag * dt);
			transform.position += velocity * dt;
			if (angularVelocity != Vector3.zero) transform.rotation = Quaternion.Euler(angularVelocity * Mathf.Rad2Deg * dt) * transform.rotation;
		}
	}

	public class Collision
	{
		public Collider collider;
		public Transform transform { get { var r = collider.attachedRigidbody; return r != null ? r.transform : collider.transform; } }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float d) { return origin + direction * d; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { if (collider == null) return null; var r = collider.attachedRigidbody; return r != null ? r.transform : collider.transform; } }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		/// <summary>
		/// Only the built-in names are known, so a user layer name gives -1 here even where a Unity
		/// project defines it.
		/// </summary>
		public static int NameToLayer(string name) { int i = Array.IndexOf(builtIn, name); return name == "" ? -1 : i; }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public const int DefaultRaycastLayers = ~4;
		internal static readonly List<Collider> colliders = new List<Collider>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset() { colliders.Clear(); touching.Clear(); }

		static bool Usable(Collider c) { return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy; }

		/// <summary>
		/// Sends enter messages only; Unity also sends stay and exit messages for triggers and
		/// collisions.
		/// </summary>
		internal static void Step()
		{
			foreach (var c in colliders.ToArray())
				if (Usable(c) && c.GetComponent<Rigidbody>() is Rigidbody r) r.Integrate(Time.fixedDeltaTime);
			var live = colliders.FindAll(Usable);
			var shapes = new Shape[live.Count];
			for (int i = 0; i < live.Count; i++) { shapes[i] = live[i].World(); shapes[i].root = live[i].transform.root; shapes[i].body = live[i].attachedRigidbody != null; }
			var now = new HashSet<(Collider, Collider)>();
			var entered = new List<(Collider, Collider)>();
			for (int i = 0; i < live.Count; i++)
			{
				if (!shapes[i].body) continue;
				for (int j = 0; j < live.Count; j++)
				{
					// Colliders under one root transform never pair here, even on separate
					// rigidbodies, which Unity would let touch.
					if (shapes[i].root == shapes[j].root || shapes[j].body && j < i || !Overlap(shapes[i], shapes[j])) continue;
					var pair = i < j ? (live[i], live[j]) : (live[j], live[i]);
					now.Add(pair);
					if (!touching.Contains(pair)) entered.Add(pair);
				}
			}
			touching = now;
			foreach (var (a, b) in entered)
			{
				if (!Usable(a) || !Usable(b)) continue;
				if (a.isTrigger || b.isTrigger) { Trigger(a, b); Trigger(b, a); }
				else { Hit(a, b); Hit(b, a); }
			}
		}

		static void Trigger(Collider self, Collider other)
		{
			self.gameObject.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
			var r = self.attachedRigidbody;
			if (r != null && r.gameObject != self.gameObject) r.gameObject.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
		}

		static void Hit(Collider self, Collider other)
		{
			var r = self.attachedRigidbody;
			var target = r != null ? r.gameObject : self.gameObject;
			target.SendMessage("OnCollisionEnter", new Collision { collider = other }, SendMessageOptions.DontRequireReceiver);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(new Ray(origin, direction), out hit, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray, out hit, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			bool found = false;
			foreach (var c in colliders)
			{
				if (!Usable(c) || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				// A ray that starts inside a collider hits it at distance zero here, while Unity
				// ignores colliders that contain the ray's origin.
				if (Enter(ray, c.World(), out float d) && d <= distance && (!found || d < hit.distance))
				{
					found = true;
					hit = new RaycastHit { point = ray.GetPoint(d), distance = d, collider = c };
				}
			}
			return found;
		}

		static Vector3 Closest(Shape box, Vector3 p)
		{
			var d = p - box.c;
			var q = box.c;
			for (int i = 0; i < 3; i++) { float e = i == 0 ? box.h.x : i == 1 ? box.h.y : box.h.z; q += box.axes[i] * Mathf.Clamp(Vector3.Dot(d, box.axes[i]), -e, e); }
			return q;
		}

		static float Radius(Shape box, Vector3 axis)
		{
			return box.h.x * Mathf.Abs(Vector3.Dot(box.axes[0], axis)) + box.h.y * Mathf.Abs(Vector3.Dot(box.axes[1], axis)) + box.h.z * Mathf.Abs(Vector3.Dot(box.axes[2], axis));
		}

		/// <summary>Spheres by distance, a sphere and a box by the box's closest point, two boxes by separating axes.</summary>
		static bool Overlap(Shape a, Shape b)
		{
			if (a.sphere && b.sphere) return Vector3.Distance(a.c, b.c) <= a.r + b.r;
			if (a.sphere || b.sphere) { var s = a.sphere ? a : b; var box = a.sphere ? b : a; return Vector3.Distance(Closest(box, s.c), s.c) <= s.r; }
			var axes = new List<Vector3>(a.axes);
			axes.AddRange(b.axes);
			foreach (var x in a.axes) foreach (var y in b.axes) { var n = Vector3.Cross(x, y); if (n.sqrMagnitude > 1e-6f) axes.Add(n.normalized); }
			foreach (var axis in axes)
				if (Mathf.Abs(Vector3.Dot(b.c - a.c, axis)) > Radius(a, axis) + Radius(b, axis)) return false;
			return true;
		}

		static bool Enter(Ray ray, Shape s, out float enter)
		{
			enter = 0;
			if (s.sphere)
			{
				var m = ray.origin - s.c;
				float b = Vector3.Dot(m, ray.direction), c = Vector3.Dot(m, m) - s.r * s.r, disc = b * b - c;
				if (c > 0 && b > 0 || disc < 0) return false;
				enter = Mathf.Max(0, -b - Mathf.Sqrt(disc));
				return true;
			}
			float t0 = 0, t1 = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float o = Vector3.Dot(ray.origin - s.c, s.axes[i]), dir = Vector3.Dot(ray.direction, s.axes[i]), e = i == 0 ? s.h.x : i == 1 ? s.h.y : s.h.z;
				if (Mathf.Abs(dir) < 1e-8f) { if (o < -e || o > e) return false; continue; }
				float a = (-e - o) / dir, b = (e - o) / dir;
				if (a > b) { var t = a; a = b; b = t; }
				t0 = Mathf.Max(t0, a); t1 = Mathf.Min(t1, b);
				if (t0 > t1) return false;
			}
			enter = t0;
			return true;
		}
	}
}
