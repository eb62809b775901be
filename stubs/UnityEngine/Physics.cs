// Stand-in for the Unity engine's physics: box colliders (an object's position and scale), bodies
// moved by their velocity with no gravity, contact messages, bounces, raycasts and overlaps.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotation = 112 }

	public enum ForceMode { Force, VelocityChange }

	public class Collider : Component
	{
		public bool isTrigger;

		internal Vector3 min { get { return transform.position - Half(); } }
		internal Vector3 max { get { return transform.position + Half(); } }
		Vector3 Half()
		{
			Vector3 s = transform.localScale;
			return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2;
		}

		internal bool Overlaps(Collider o)
		{
			for (int i = 0; i < 3; i++) if (min[i] >= o.max[i] || o.min[i] >= max[i]) return false;
			return true;
		}

		/// <summary>Distance along the ray to this box, or infinity when the ray misses it.</summary>
		internal float Cast(Ray r)
		{
			float near = 0, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float o = r.origin[i], d = r.direction[i];
				if (Math.Abs(d) < 1e-6f)
				{
					if (o < min[i] || o > max[i]) return float.PositiveInfinity;
					continue;
				}
				float a = (min[i] - o) / d, b = (max[i] - o) / d;
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
				if (near > far) return float.PositiveInfinity;
			}
			return near;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1;
		public RigidbodyConstraints constraints;

		public void AddForce(Vector3 force) { velocity += force * 0.02f / mass; }
		public void AddForce(Vector3 force, ForceMode mode) { if (mode == ForceMode.VelocityChange) velocity += force; else AddForce(force); }
		public void AddTorque(Vector3 torque) { angularVelocity += torque * 0.02f / mass; }
		public void AddExplosionForce(float power, Vector3 centre, float radius, float upwards)
		{
			float distance = Vector3.Distance(transform.position, centre);
			if (distance > radius) return;
			AddForce((transform.position - centre + Vector3.up * upwards).normalized * power * (1 - distance / radius));
		}
	}

	public struct JointLimits
	{
		public float min, max;
	}

	public class HingeJoint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 axis, anchor;
		public JointLimits limits;
		public bool useLimits;
	}

	public class Collision
	{
		public readonly Collider collider;
		internal Collision(Collider other) { collider = other; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.rigidbody; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			// A ray that starts inside a box hits it at distance 0, unlike Unity, whose raycasts
			// skip colliders containing the origin.
			hit = new RaycastHit { collider = Engine.Live<Collider>().OrderBy(c => c.Cast(ray)).FirstOrDefault(c => c.Cast(ray) < float.PositiveInfinity) };
			return hit.collider;
		}

		public static Collider[] OverlapSphere(Vector3 centre, float radius)
		{
			return Engine.Live<Collider>().Where(c =>
			{
				Vector3 nearest = new Vector3(Math.Clamp(centre.x, c.min.x, c.max.x), Math.Clamp(centre.y, c.min.y, c.max.y), Math.Clamp(centre.z, c.min.z, c.max.z));
				return Vector3.Distance(nearest, centre) <= radius;
			}).ToArray();
		}

		/// <summary>Moves the bodies, then sends the messages of the contacts that began this frame.</summary>
		internal static void Step()
		{
			// One step per frame with no rotation: angularVelocity and the rotation freezes are
			// never applied, unlike Unity.
			foreach (Rigidbody body in Engine.Live<Rigidbody>())
			{
				if ((body.constraints & RigidbodyConstraints.FreezePositionZ) != 0) body.velocity.z = 0;
				body.transform.position += body.velocity * Time.deltaTime;
			}
			List<Collider> all = Engine.Live<Collider>().ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (!a.rigidbody && !b.rigidbody || !a.Overlaps(b)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					if (a.isTrigger || b.isTrigger)
					{
						Engine.Send(a.gameObject, "OnTriggerEnter", b);
						Engine.Send(b.gameObject, "OnTriggerEnter", a);
						continue;
					}
					// Only Enter messages are sent, with no Stay or Exit, and two bodies pass
					// through each other; Unity sends all of these and separates them.
					if (!b.rigidbody) Bounce(a, b);
					if (!a.rigidbody) Bounce(b, a);
					Engine.Send(a.gameObject, "OnCollisionEnter", new Collision(b));
					Engine.Send(b.gameObject, "OnCollisionEnter", new Collision(a));
				}
			touching = now;
		}

		/// <summary>Turns the body's velocity away from the wall on the axis where they overlap least.</summary>
		static void Bounce(Collider body, Collider wall)
		{
			int axis = Math.Min(body.max.x, wall.max.x) - Math.Max(body.min.x, wall.min.x) < Math.Min(body.max.y, wall.max.y) - Math.Max(body.min.y, wall.min.y) ? 0 : 1;
			Vector3 v = body.rigidbody.velocity;
			v[axis] = Math.Abs(v[axis]) * (body.transform.position[axis] < wall.transform.position[axis] ? -1 : 1);
			body.rigidbody.velocity = v;
		}
	}
}
