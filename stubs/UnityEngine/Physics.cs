// Stand-in for the game engine (not the engine): colliders, Rigidbody, CharacterController, Physics.Raycast and trigger messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Unity also has VelocityChange (2), which this enum lacks; AddForce treats any value outside
	/// these three as a velocity change.
	/// </summary>
	public enum ForceMode { Force = 0, Impulse = 1, Acceleration = 5 }
	/// <summary>
	/// Unity also defines Sides (1) and Above (2); Move here only ever returns Below or None.
	/// </summary>
	[Flags] public enum CollisionFlags { None = 0, Below = 4 }

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int intVal) { return new LayerMask { value = intVal }; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	public class Collider : Component
	{
		static Collider() { Physics.Register(); }
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

		internal bool Live { get { return !destroyed && enabled && gameObject != null && gameObject.activeInHierarchy; } }
		internal virtual Bounds WorldBounds() { return BoxBounds(Vector3.zero, Vector3.one); }

		/// <summary>The axis-aligned box enclosing a local box turned and scaled by the transform.</summary>
		internal Bounds BoxBounds(Vector3 localCenter, Vector3 localSize)
		{
			var t = transform;
			Quaternion rot = t.rotation;
			Vector3 s = t.lossyScale, half = localSize * 0.5f;
			Vector3 ax = Abs(rot * new Vector3(s.x * half.x, 0f, 0f));
			Vector3 ay = Abs(rot * new Vector3(0f, s.y * half.y, 0f));
			Vector3 az = Abs(rot * new Vector3(0f, 0f, s.z * half.z));
			return new Bounds(t.TransformPoint(localCenter), (ax + ay + az) * 2f);
		}
		static Vector3 Abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }
		internal static float MaxAbs(float a, float b) { return Mathf.Max(Mathf.Abs(a), Mathf.Abs(b)); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override Bounds WorldBounds() { return BoxBounds(center, size); }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		internal override Bounds WorldBounds()
		{
			Vector3 s = transform.lossyScale;
			float r = radius * Mathf.Max(Mathf.Abs(s.x), MaxAbs(s.y, s.z));
			return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * r));
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		/// <summary>0, 1, 2: the capsule lies along local x, y or z.</summary>
		public int direction { get; set; } = 1;
		internal override Bounds WorldBounds()
		{
			var size = Vector3.one * (2f * radius);
			size[Mathf.Clamp(direction, 0, 2)] = Mathf.Max(height, 2f * radius);
			return BoxBounds(center, size);
		}
	}

	/// <summary>No mesh here: a unit box scaled by the transform.</summary>
	public class MeshCollider : Collider { }

	public class CharacterJoint : Component { }

	/// <summary>An upright capsule that moves only through Move; a downward move lands on the collider below.</summary>
	public class CharacterController : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public bool isGrounded { get; private set; }

		internal override Bounds WorldBounds()
		{
			Vector3 s = transform.lossyScale;
			float r = radius * MaxAbs(s.x, s.z), h = Mathf.Max(height * Mathf.Abs(s.y), 2f * r);
			return new Bounds(transform.TransformPoint(center), new Vector3(2f * r, h, 2f * r));
		}

		public CollisionFlags Move(Vector3 motion)
		{
			if (!Live) return CollisionFlags.None;
			Bounds before = WorldBounds();
			Vector3 target = transform.position + motion;
			isGrounded = false;
			// Unlike Unity's controller, which is stopped and slides along colliders in every
			// direction, this checks only downward motion, so sideways and upward moves pass
			// through colliders.
			if (motion.y < 0f)
			{
				Bounds after = before;
				after.center += motion;
				float bottom = before.min.y, newBottom = after.min.y, landing = float.NegativeInfinity;
				var own = new HashSet<GameObject>(Scene.Subtree(gameObject));
				foreach (var c in Physics.LiveColliders())
				{
					if (c.isTrigger || own.Contains(c.gameObject)) continue;
					Bounds b = c.WorldBounds();
					bool under = b.min.x < after.max.x && b.max.x > after.min.x && b.min.z < after.max.z && b.max.z > after.min.z;
					float top = b.max.y;
					if (under && top <= bottom + 1e-3f && top >= newBottom && top > landing) landing = top;
				}
				if (!float.IsNegativeInfinity(landing))
				{
					target.y += landing - newBottom;
					isGrounded = true;
				}
			}
			transform.position = target;
			return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
		}
	}

	public class Rigidbody : Component
	{
		static Rigidbody() { Physics.Register(); }
		public Vector3 velocity { get; set; }
		/// <summary>Radians per second about the axis it points along.</summary>
		public Vector3 angularVelocity { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public float mass { get; set; } = 1f;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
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
		/// A force away from the explosion, full at its centre and falling linearly to zero at
		/// radius (radius 0: no falloff); upwardsModifier lowers the centre for the direction only.
		/// </summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
		{
			Vector3 pos = transform.position;
			float distance = Vector3.Distance(pos, explosionPosition);
			if (explosionRadius > 0f && distance > explosionRadius) return;
			float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
			Vector3 dir = (pos - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
			if (dir == Vector3.zero) dir = Vector3.up;
			AddForce(dir * (explosionForce * falloff), mode);
		}

		/// <summary>
		/// Unlike Unity, a body here has no drag or angular drag and collides with nothing, so
		/// under gravity it falls through colliders.
		/// </summary>
		internal void Step(float dt)
		{
			if (isKinematic) return;
			if (useGravity) velocity += Physics.gravityVector * dt;
			transform.position += velocity * dt;
			float w = angularVelocity.magnitude;
			if (w > 0f) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		internal static readonly Vector3 gravityVector = new Vector3(0f, -9.81f, 0f);
		/// <summary>Trigger pairs (trigger, other) that overlapped in the last step.</summary>
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static Physics()
		{
			PlayerLoop.physicsSteps.Add(Step);
			PlayerLoop.OnReset += () => touching.Clear();
		}
		/// <summary>Touching this class runs its static constructor, which adds the step once.</summary>
		internal static void Register() { }

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(ray, out hitInfo, maxDistance, layerMask);
		}

		/// <summary>
		/// Nearest enabled, non-trigger collider on an active object in the layer mask. As the engine
		/// documents, a collider the ray starts inside is not hit.
		/// </summary>
		static bool Cast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			bool found = false;
			float best = maxDistance;
			foreach (var c in LiveColliders())
			{
				// Trigger colliders are never hit here, while Unity's raycasts hit triggers by
				// default (Physics.queriesHitTriggers).
				if (c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				// The ray is tested against each collider's world axis-aligned box, not its shape
				// as in Unity, so a sphere, capsule or rotated box is hit at its bounds.
				if (!Enter(c.WorldBounds(), ray, out float distance, out Vector3 normal) || distance > best) continue;
				if (found && distance == best) continue;
				found = true;
				best = distance;
				hitInfo = new RaycastHit { point = ray.GetPoint(distance), normal = normal, distance = distance, collider = c };
			}
			return found;
		}

		/// <summary>Slab test: where the ray enters the box from outside, and that face's normal.</summary>
		static bool Enter(Bounds b, Ray ray, out float distance, out Vector3 normal)
		{
			distance = 0f;
			normal = Vector3.zero;
			Vector3 o = ray.origin, d = ray.direction, lo = b.min, hi = b.max;
			if (o.x > lo.x && o.x < hi.x && o.y > lo.y && o.y < hi.y && o.z > lo.z && o.z < hi.z) return false;
			float tmin = 0f, tmax = float.PositiveInfinity;
			int axis = -1;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				if (t1 > t2) (t1, t2) = (t2, t1);
				if (t1 >= tmin) { tmin = t1; axis = i; }
				tmax = Mathf.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			if (tmax <= 0f) return false; // starts on the surface, heading out
			distance = tmin;
			if (axis < 0) normal = -d;
			else normal[axis] = d[axis] > 0f ? -1f : 1f;
			return true;
		}

		internal static IEnumerable<Collider> LiveColliders() { return Scene.Components().OfType<Collider>().Where(c => c.Live); }

		/// <summary>One frame: trigger messages, rigidbody motion, then navigation agents.</summary>
		static void Step(float dt)
		{
			Triggers();
			foreach (var rb in Scene.Components().OfType<Rigidbody>()) rb.Step(dt);
			AI.NavMeshAgent.StepAll(dt);
		}

		static void Triggers()
		{
			var colliders = LiveColliders().ToList();
			var bounds = colliders.Select(c => c.WorldBounds()).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				var a = colliders[i];
				if (!a.isTrigger) continue;
				for (int j = 0; j < colliders.Count; j++)
				{
					var b = colliders[j];
					// Overlap is tested on axis-aligned boxes, and unlike Unity, which needs a
					// Rigidbody on one of the two colliders, a pair gets messages with no
					// Rigidbody at all.
					if (i == j || b.gameObject == a.gameObject || now.Contains((b, a)) || !bounds[i].Intersects(bounds[j])) continue;
					var body = a.attachedRigidbody;
					if (body != null && body == b.attachedRigidbody) continue;
					now.Add((a, b));
				}
			}
			var before = touching;
			touching = new HashSet<(Collider, Collider)>();
			// Pairs whose collider was disabled, deactivated or destroyed end without a message, as in the engine.
			foreach (var pair in before)
				if (!now.Contains(pair) && !now.Contains((pair.Item2, pair.Item1)) && pair.Item1.Live && pair.Item2.Live)
					Send(pair, "OnTriggerExit");
			foreach (var pair in now)
			{
				var key = before.Contains((pair.Item2, pair.Item1)) ? (pair.Item2, pair.Item1) : pair;
				touching.Add(key);
				if (key.Item1.Live && key.Item2.Live) Send(key, before.Contains(key) ? "OnTriggerStay" : "OnTriggerEnter");
			}
		}

		static void Send((Collider, Collider) pair, string message)
		{
			Deliver(pair.Item1, pair.Item2, message);
			Deliver(pair.Item2, pair.Item1, message);
		}

		/// <summary>To the scripts on the collider's object and, if another, on its rigidbody's object.</summary>
		static void Deliver(Collider self, Collider other, string message)
		{
			var targets = new List<GameObject> { self.gameObject };
			var body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
			foreach (var go in targets)
				foreach (var mb in go.GetComponents<MonoBehaviour>())
					if (!mb.destroyed && go.activeInHierarchy) Scene.Call(mb, message, other);
		}
	}
}
