// Plain stand-in for Unity's physics: box and sphere colliders as world-aligned bounds, rigidbodies that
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
		internal virtual void Bounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override void Bounds(out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue); max = -min;
			for (int i = 0; i < 8; i++)
			{
				var c = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				var p = transform.TransformPoint(c);
				min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
				max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
			}
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override void Bounds(out Vector3 min, out Vector3 max)
		{
			var s = transform.lossyScale;
			float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
			var p = transform.TransformPoint(center);
			min = p - Vector3.one * r; max = p + Vector3.one * r;
		}
	}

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
		public void AddTorque(Vector3 torque, ForceMode mode) { angularVelocity += mode == ForceMode.VelocityChange ? torque : torque * Time.fixedDeltaTime / mass; }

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

		internal static void Step()
		{
			foreach (var c in colliders.ToArray())
				if (Usable(c) && c.GetComponent<Rigidbody>() is Rigidbody r) r.Integrate(Time.fixedDeltaTime);
			var live = colliders.FindAll(Usable);
			var bounds = new Dictionary<Collider, (Vector3, Vector3, Transform, bool)>();
			foreach (var c in live) { c.Bounds(out var min, out var max); bounds[c] = (min, max, c.transform.root, c.attachedRigidbody != null); }
			var now = new HashSet<(Collider, Collider)>();
			var entered = new List<(Collider, Collider)>();
			for (int i = 0; i < live.Count; i++)
			{
				var a = bounds[live[i]];
				if (!a.Item4) continue;
				for (int j = 0; j < live.Count; j++)
				{
					var b = bounds[live[j]];
					if (a.Item3 == b.Item3 || b.Item4 && j < i) continue;
					if (a.Item1.x > b.Item2.x || b.Item1.x > a.Item2.x || a.Item1.y > b.Item2.y || b.Item1.y > a.Item2.y || a.Item1.z > b.Item2.z || b.Item1.z > a.Item2.z) continue;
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
				c.Bounds(out var min, out var max);
				if (Slab(ray, min, max, out float d) && d <= distance && (!found || d < hit.distance))
				{
					found = true;
					hit = new RaycastHit { point = ray.GetPoint(d), distance = d, collider = c };
				}
			}
			return found;
		}

		static bool Slab(Ray ray, Vector3 min, Vector3 max, out float enter)
		{
			float t0 = 0, t1 = float.PositiveInfinity;
			for (int axis = 0; axis < 3; axis++)
			{
				float o = axis == 0 ? ray.origin.x : axis == 1 ? ray.origin.y : ray.origin.z;
				float dir = axis == 0 ? ray.direction.x : axis == 1 ? ray.direction.y : ray.direction.z;
				float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z, hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
				if (Mathf.Abs(dir) < 1e-8f) { if (o < lo || o > hi) { enter = 0; return false; } continue; }
				float a = (lo - o) / dir, b = (hi - o) / dir;
				if (a > b) { var s = a; a = b; b = s; }
				t0 = Mathf.Max(t0, a); t1 = Mathf.Min(t1, b);
				if (t0 > t1) { enter = 0; return false; }
			}
			enter = t0;
			return true;
		}
	}
}
