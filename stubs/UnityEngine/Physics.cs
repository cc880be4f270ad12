// Stand-in for the Unity engine (UnityEngine), physics part: rays, box colliders against world-space
// bounding boxes, raycasts, rigidbody spin and collision-enter messages. One physics world for all colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Ray
	{
		Vector3 mOrigin, mDirection;

		public Ray(Vector3 origin, Vector3 direction)
		{
			mOrigin = origin;
			mDirection = direction.normalized;
		}

		public Vector3 origin { get { return mOrigin; } set { mOrigin = value; } }
		public Vector3 direction { get { return mDirection; } set { mDirection = value.normalized; } }

		public Vector3 GetPoint(float distance)
		{
			return mOrigin + mDirection * distance;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	/// <summary>Collider: enabled is a plain flag (not a Behaviour); bounds is its world-space box.</summary>
	public class Collider : Component
	{
		public bool enabled = true;

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	/// <summary>A box of size around center in local space; bounds is the world AABB of its 8 transformed corners.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get
			{
				Bounds b = new Bounds(transform.TransformPoint(center - size * 0.5f), Vector3.zero);
				for (int i = 1; i < 8; i++)
				{
					b.Encapsulate(transform.TransformPoint(center + Vector3.Scale(size, new Vector3(
						(i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f))));
				}
				return b;
			}
		}
	}

	/// <summary>What OnCollisionEnter receives: the other collider and its speed (world movement / frame time).</summary>
	public class Collision
	{
		public Collider collider;
		public Vector3 impactForceSum;
	}

	/// <summary>
	/// Spins its transform by angularVelocity (radians/s about a world axis) each frame, capped at Unity's default
	/// maximum of 7 rad/s and slowed by angularDrag. No gravity or collision response: useGravity and the position
	/// constraints are kept but nothing moves the body's position; FreezeRotation X/Y/Z zero those spin axes.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 angularVelocity = Vector3.zero;
		public RigidbodyConstraints constraints;
		public bool useGravity = true;
		public float angularDrag = 0.05f;
		// Linear motion: a collision pushes the body by the other's speed, it rolls on, slowed by drag.
		public Vector3 velocity = Vector3.zero;
		public float drag;

		internal void Move(float dt)
		{
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0)
				velocity.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0)
				velocity.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0)
				velocity.z = 0;
			velocity = velocity * Math.Max(0f, 1f - drag * dt);
			transform.position += velocity * dt;
		}

		internal void Spin(float dt)
		{
			Vector3 w = angularVelocity;
			if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0)
				w.x = 0;
			if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0)
				w.y = 0;
			if ((constraints & RigidbodyConstraints.FreezeRotationZ) != 0)
				w.z = 0;
			if (w.magnitude > 7f)
				w = w.normalized * 7f;
			w = w * Math.Max(0f, 1f - angularDrag * dt);
			angularVelocity = w;
			float speed = w.magnitude;
			if (speed <= 0f)
				return;
			Vector3 axis = w / speed;
			float half = speed * dt * 0.5f, s = (float)Math.Sin(half);
			transform.rotation = new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half)) * transform.rotation;
		}
	}

	public static class Physics
	{
		// World centres of the colliders and the (rigidbody's collider, other collider) pairs overlapping at the last step.
		static Dictionary<Collider, Vector3> sLastCentres = new Dictionary<Collider, Vector3>();
		static HashSet<KeyValuePair<Collider, Collider>> sLastOverlaps = new HashSet<KeyValuePair<Collider, Collider>>();

		static Physics()
		{
			Engine.Cleared += () =>
			{
				sLastCentres.Clear();
				sLastOverlaps.Clear();
			};
		}

		static List<Collider> LiveColliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (Collider c in (Collider[])Object.FindObjectsOfType(typeof(Collider)))
			{
				if (c != null && c.enabled && c.gameObject.active)
					list.Add(c);
			}
			return list;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray, out hitInfo, float.PositiveInfinity);
		}

		public static bool Raycast(Ray ray, float distance)
		{
			RaycastHit hit;
			return Raycast(ray, out hit, distance);
		}

		/// <summary>The nearest enabled collider on an active object whose world box the ray enters within distance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float best = distance;
			bool found = false;
			foreach (Collider c in LiveColliders())
			{
				float t;
				if (SlabTest(ray, c.bounds, out t) && t <= best)
				{
					best = t;
					found = true;
					hitInfo.collider = c;
					hitInfo.point = ray.GetPoint(t);
				}
			}
			return found;
		}

		// Entry distance of the ray into the box; a ray starting inside the box does not hit it (as in Unity).
		static bool SlabTest(Ray ray, Bounds b, out float enter)
		{
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
			float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < lo[i] || o[i] > hi[i])
						tMax = float.NegativeInfinity;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				tMin = Math.Max(tMin, Math.Min(t1, t2));
				tMax = Math.Min(tMax, Math.Max(t1, t2));
			}
			enter = tMin;
			return tMin <= tMax && tMin >= 0f;
		}

		/// <summary>
		/// Spins and moves every rigidbody on an active object, then sends "OnCollisionEnter" to a rigidbody's object when its
		/// collider starts to overlap another collider; the Collision carries the other collider's world movement
		/// since the last step divided by the frame time.
		/// </summary>
		internal static void Step()
		{
			float dt = Time.deltaTime;
			List<Rigidbody> bodies = new List<Rigidbody>();
			foreach (Rigidbody rb in (Rigidbody[])Object.FindObjectsOfType(typeof(Rigidbody)))
			{
				if (rb != null && rb.gameObject.active)
					bodies.Add(rb);
			}
			foreach (Rigidbody rb in bodies)
			{
				rb.Spin(dt);
				rb.Move(dt);
			}

			List<Collider> colliders = LiveColliders();
			Dictionary<Collider, Vector3> centres = new Dictionary<Collider, Vector3>();
			foreach (Collider c in colliders)
				centres[c] = c.bounds.center;
			HashSet<KeyValuePair<Collider, Collider>> overlaps = new HashSet<KeyValuePair<Collider, Collider>>();
			List<KeyValuePair<GameObject, Collision>> messages = new List<KeyValuePair<GameObject, Collision>>();
			foreach (Rigidbody rb in bodies)
			{
				Collider own = rb.gameObject.GetComponent<Collider>();
				if (own == null || !centres.ContainsKey(own))
					continue;
				Bounds ownBounds = own.bounds;
				foreach (Collider other in colliders)
				{
					if (other.gameObject == rb.gameObject || !ownBounds.Intersects(other.bounds))
						continue;
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(own, other);
					overlaps.Add(pair);
					if (sLastOverlaps.Contains(pair))
						continue;
					Vector3 last;
					Vector3 moved = sLastCentres.TryGetValue(other, out last) ? centres[other] - last : Vector3.zero;
					Vector3 speed = dt > 0f ? moved / dt : Vector3.zero;
					Collision col = new Collision { collider = other, impactForceSum = speed };
					rb.velocity += speed;
					messages.Add(new KeyValuePair<GameObject, Collision>(rb.gameObject, col));
				}
			}
			sLastCentres = centres;
			sLastOverlaps = overlaps;
			foreach (KeyValuePair<GameObject, Collision> m in messages)
			{
				if (m.Key != null)
					m.Key.SendMessage("OnCollisionEnter", m.Value, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public static partial class Engine
	{
		static partial void PhysicsStep()
		{
			Physics.Step();
		}
	}
}
