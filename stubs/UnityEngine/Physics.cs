// Stand-in for Unity's physics, plain: gravity moves non-kinematic rigidbodies by their velocity each fixed step; box and sphere colliders that come to overlap send OnTriggerEnter/OnTriggerStay or OnCollisionEnter. No collision response, no joints.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	[Flags] public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }
	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }
	public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1;
		public float drag;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic;
		public bool detectCollisions = true;
		public bool freezeRotation;
		public RigidbodyConstraints constraints;
		public RigidbodyInterpolation interpolation;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic) return;
			switch (mode)
			{
				case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}
		/// <summary>
		/// The position is ignored, so no torque comes of it, unlike Unity, where a force off the
		/// centre of mass also turns the body.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) { AddForce(force, mode); }
		/// <summary>A push away from the explosion, fading with distance to zero at the radius.</summary>
		public void AddExplosionForce(float force, Vector3 explosionPosition, float radius, float upwardsModifier = 0, ForceMode mode = ForceMode.Force)
		{
			Vector3 d = transform.position - explosionPosition;
			float m = d.magnitude;
			if (radius > 0 && m > radius) return;
			// The upward part is added to the push direction before normalizing, whereas Unity
			// moves the explosion point down by upwardsModifier.
			AddForce(((m > 0 ? d / m : Vector3.up) + Vector3.up * upwardsModifier).normalized * force * (radius > 0 ? 1 - m / radius : 1), mode);
		}
		public void MovePosition(Vector3 p) { transform.position = p; }
		/// <summary>
		/// Only the velocity is cleared, so gravity moves the body again next step, unlike Unity,
		/// where a sleeping body stays still until woken.
		/// </summary>
		public void Sleep() { velocity = Vector3.zero; }
		public void WakeUp() { }
	}

	public class PhysicMaterial : Object
	{
		public float bounciness, dynamicFriction = 0.6f, staticFriction = 0.6f;
	}

	public class Collider : Component
	{
		public PhysicMaterial material, sharedMaterial;
		bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public bool isTrigger;
		public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
		internal virtual Bounds WorldBounds => new Bounds(transform.position, Vector3.zero);
		public Bounds bounds => WorldBounds;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Bounds WorldBounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), Math.Abs(s.z * size.z)));
			}
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
		internal override Bounds WorldBounds => new Bounds(transform.TransformPoint(center), Vector3.one * 2 * WorldRadius);
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2;
		internal override Bounds WorldBounds { get { Vector3 s = transform.lossyScale; return new Bounds(transform.TransformPoint(center), Vector3.Scale(new Vector3(2 * radius, height, 2 * radius), s)); } }
	}

	public class MeshCollider : Collider
	{
		public bool convex;
		/// <summary>
		/// A box the size of the scale stands in for the mesh, unlike Unity, which uses the mesh's
		/// own bounds.
		/// </summary>
		internal override Bounds WorldBounds => new Bounds(transform.position, transform.lossyScale);
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
		public Rigidbody rigidbody => collider.attachedRigidbody;
		public Vector3 relativeVelocity { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float d) => origin + direction * d;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform => collider?.transform;
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Rigidbody rigidbody => collider?.attachedRigidbody;
	}

	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "props" };
		public int value;
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
		public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
		public static string LayerToName(int layer) => layer >= 0 && layer < names.Length ? names[layer] : "";
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public const int DefaultRaycastLayers = -5;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<T> Live<T>() where T : Component
		{
			var found = new List<T>();
			foreach (GameObject g in Engine.objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is T t && !c.destroyed && !(c is Collider k && !k.enabled)) found.Add(t);
			return found;
		}

		internal static void Step(float dt)
		{
			foreach (Rigidbody rb in Live<Rigidbody>())
			{
				if (rb.isKinematic) continue;
				if (rb.useGravity) rb.velocity += gravity * dt;
				if (rb.drag > 0) rb.velocity *= Math.Max(0, 1 - rb.drag * dt);
				Vector3 v = rb.velocity;
				if ((rb.constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
				if ((rb.constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
				if ((rb.constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
				rb.transform.position += v * dt;
			}
			// Sweep along x: only colliders whose boxes overlap in x are paired.
			List<Collider> all = Live<Collider>().OrderBy(c => c.WorldBounds.min.x).ToList();
			Rigidbody[] bodies = all.Select(c => c.attachedRigidbody).ToArray();
			Bounds[] box = all.Select(c => c.WorldBounds).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count && box[j].min.x <= box[i].max.x; j++)
				{
					Collider a = all[i], b = all[j];
					Rigidbody ra = bodies[i], rbB = bodies[j];
					if (ra == null && rbB == null || ra != null && ra == rbB || !box[i].Intersects(box[j]) || !Overlap(a, b)) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && (ra == null || ra.isKinematic) && (rbB == null || rbB.isKinematic)) continue;
					now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
				}
			// Only enter and stay messages go out, whereas Unity also sends OnTriggerExit,
			// OnCollisionStay and OnCollisionExit, which no pair gets here.
			foreach (var (a, b) in now)
			{
				bool trigger = a.isTrigger || b.isTrigger;
				bool entered = !touching.Contains((a, b));
				if (trigger)
				{
					string msg = entered ? "OnTriggerEnter" : "OnTriggerStay";
					Send(a, msg, b);
					Send(b, msg, a);
				}
				else if (entered)
				{
					Vector3 rel = (a.attachedRigidbody?.velocity ?? Vector3.zero) - (b.attachedRigidbody?.velocity ?? Vector3.zero);
					// The contact point is the other collider's transform position with a zero
					// normal, not a point on the surfaces as in Unity.
					Send(a, "OnCollisionEnter", new Collision { collider = b, relativeVelocity = rel, contacts = new[] { new ContactPoint { point = b.transform.position } } });
					Send(b, "OnCollisionEnter", new Collision { collider = a, relativeVelocity = rel, contacts = new[] { new ContactPoint { point = a.transform.position } } });
				}
			}
			touching = now;
		}

		static void Send(Collider to, string message, object arg)
		{
			if (to.destroyed || !to.gameObject.activeInHierarchy) return;
			Engine.SendTo(to.gameObject, message, arg, true);
			Rigidbody rb = to.attachedRigidbody;
			if (rb != null && rb.gameObject != to.gameObject && rb.gameObject.activeInHierarchy) Engine.SendTo(rb.gameObject, message, arg, true);
		}

		static bool Overlap(Collider a, Collider b)
		{
			if (a is SphereCollider sa && b is SphereCollider sb)
				return Vector3.Distance(sa.WorldBounds.center, sb.WorldBounds.center) <= sa.WorldRadius + sb.WorldRadius;
			if (a is SphereCollider || b is SphereCollider)
			{
				var s = (SphereCollider)(a is SphereCollider ? a : b);
				Bounds box = (a is SphereCollider ? b : a).WorldBounds;
				Vector3 c = s.WorldBounds.center, closest = Vector3.Max(box.min, Vector3.Min(c, box.max));
				return Vector3.Distance(c, closest) <= s.WorldRadius;
			}
			return a.WorldBounds.Intersects(b.WorldBounds);
		}

		/// <summary>
		/// Every collider is tested as its axis-aligned bounds, so spheres are hit as boxes. A
		/// collider the ray starts inside is hit at distance 0, unlike Unity, which skips it.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = default(RaycastHit);
			float best = maxDistance;
			foreach (Collider c in Live<Collider>())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds bb = c.WorldBounds;
				float tmin = 0, tmax = best;
				bool hit = true;
				for (int k = 0; k < 3 && hit; k++)
				{
					float o = ray.origin[k], d = ray.direction[k], lo = bb.min[k], hi = bb.max[k];
					if (Math.Abs(d) < 1e-8f) { hit = o >= lo && o <= hi; continue; }
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					tmin = Math.Max(tmin, Math.Min(t1, t2));
					tmax = Math.Min(tmax, Math.Max(t1, t2));
					hit = tmin <= tmax;
				}
				if (hit && tmin < best)
				{
					best = tmin;
					hitInfo = new RaycastHit { collider = c, distance = tmin, point = ray.GetPoint(tmin) };
				}
			}
			return hitInfo.collider != null;
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, LayerMask layerMask) => Raycast(ray, out hitInfo, maxDistance, layerMask.value);
	}
}
