// Stand-in for the Unity engine: colliders with world bounds, ray casts, rigid bodies with gravity
// and ground friction, and trigger messages.
using System;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine {
	public abstract class Collider : Component {
		public bool isTrigger;

		internal virtual (Vector3 min, Vector3 max) LocalBounds() => (Vector3.one * -0.5f, Vector3.one * 0.5f);

		// The box around the local bounds' corners, placed in the world.
		internal (N.Vector3 min, N.Vector3 max) Bounds() {
			var (min, max) = LocalBounds();
			Matrix4x4 matrix = transform.localToWorldMatrix;
			N.Vector3 low = new N.Vector3(float.MaxValue), high = new N.Vector3(float.MinValue);
			for (int corner = 0; corner < 8; ++corner) {
				N.Vector3 point = matrix.MultiplyPoint(new Vector3((corner & 1) == 0 ? min.x : max.x, (corner & 2) == 0 ? min.y : max.y, (corner & 4) == 0 ? min.z : max.z));
				low = N.Vector3.Min(low, point);
				high = N.Vector3.Max(high, point);
			}
			return (low, high);
		}
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
		internal override (Vector3 min, Vector3 max) LocalBounds() => (size * -0.5f, size * 0.5f);
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
		internal override (Vector3 min, Vector3 max) LocalBounds() => (Vector3.one * -radius, Vector3.one * radius);
	}

	public class CapsuleCollider : Collider {
		public float height = 2f;
		public float radius = 0.5f;
		internal override (Vector3 min, Vector3 max) LocalBounds() {
			Vector3 extents = new Vector3(radius, Math.Max(height * 0.5f, radius), radius);
			return (extents * -1f, extents);
		}
	}

	public class MeshCollider : Collider {
		Mesh mesh => GetComponent<MeshFilter>().mesh;

		internal override (Vector3 min, Vector3 max) LocalBounds() =>
			(mesh.vertices.Aggregate(new N.Vector3(float.MaxValue), (low, v) => N.Vector3.Min(low, v)),
			 mesh.vertices.Aggregate(new N.Vector3(float.MinValue), (high, v) => N.Vector3.Max(high, v)));

		// The hit's place across the mesh's bounds: x, and y or, for a mesh flat in y, z.
		internal Vector2 TextureCoord(Vector3 point) {
			var (min, max) = LocalBounds();
			Vector3 local = transform.localToWorldMatrix.inverse.MultiplyPoint(point);
			bool flatInY = max.y == min.y;
			return new Vector2((local.x - min.x) / (max.x - min.x), flatInY ? (local.z - min.z) / (max.z - min.z) : (local.y - min.y) / (max.y - min.y));
		}
	}

	public class Mesh : Object {
		public Vector3[] vertices;
		public int[] triangles;
	}

	public class MeshFilter : Component {
		public Mesh mesh;
	}

	public class Rigidbody : Component {
		internal Vector3 velocity;

		// A force over one frame, on a mass of 1.
		public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = N.Vector3.Normalize(direction); }
	}

	public struct RaycastHit {
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Vector2 textureCoord;
	}

	public static class Physics {
		const float Gravity = 9.81f;
		const float Friction = 0.6f;
		static HashSet<(Collider body, Collider trigger)> touching = new HashSet<(Collider, Collider)>();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Cast(new Ray(origin, direction), float.PositiveInfinity, true, out hitInfo);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Cast(ray, maxDistance, true, out hitInfo);

		// The nearest hit, passing over colliders that hold the ray's origin.
		static bool Cast(Ray ray, float maxDistance, bool hitTriggers, out RaycastHit hit) {
			hit = default;
			N.Vector3 origin = ray.origin, direction = ray.direction;
			foreach (Collider collider in GameObject.Active<Collider>()) {
				if (collider.isTrigger && !hitTriggers)
					continue;
				// Every collider is hit as its world-aligned bounding box, so a sphere, capsule or
				// turned mesh is hit where Unity would miss it.
				var (min, max) = collider.Bounds();
				if (N.Vector3.Clamp(origin, min, max) == origin)
					continue;
				float near = 0f, far = maxDistance;
				for (int axis = 0; axis < 3 && near <= far; ++axis) {
					if (direction[axis] == 0f) {
						if (origin[axis] < min[axis] || origin[axis] > max[axis])
							far = -1f;
						continue;
					}
					float t1 = (min[axis] - origin[axis]) / direction[axis], t2 = (max[axis] - origin[axis]) / direction[axis];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far) {
					maxDistance = near;
					hit = new RaycastHit { point = origin + direction * near, distance = near, collider = collider };
				}
			}
			if (hit.collider is MeshCollider mesh)
				hit.textureCoord = mesh.TextureCoord(hit.point);
			return hit.collider != null;
		}

		// Gravity, motion, rest on the solid collider below with friction, then trigger messages.
		internal static void Step() {
			float dt = Time.deltaTime;
			foreach (Rigidbody body in GameObject.Active<Rigidbody>()) {
				Vector3 velocity = body.velocity;
				velocity.y -= Gravity * dt;
				body.transform.position += velocity * dt;
				Collider own = body.GetComponent<Collider>();
				// Only ground below stops a body. Unlike Unity, sideways and upward contacts with
				// solid colliders pass through.
				if (own != null && velocity.y <= 0f && Cast(new Ray(body.transform.position, Vector3.down), float.PositiveInfinity, false, out RaycastHit ground)) {
					float bottom = own.Bounds().min.Y;
					if (ground.point.y >= bottom) {
						body.transform.position += new Vector3(0f, ground.point.y - bottom, 0f);
						velocity.y = 0f;
						float speed = MathF.Sqrt(velocity.x * velocity.x + velocity.z * velocity.z);
						float slowed = Math.Max(0f, speed - Friction * Gravity * dt);
						if (speed > 0f) {
							velocity.x *= slowed / speed;
							velocity.z *= slowed / speed;
						}
					}
				}
				body.velocity = velocity;
			}

			var now = new HashSet<(Collider body, Collider trigger)>();
			List<Collider> colliders = GameObject.Active<Collider>();
			foreach (Collider body in colliders.Where(c => c.GetComponent<Rigidbody>() != null))
				foreach (Collider trigger in colliders.Where(c => c.isTrigger && c.gameObject != body.gameObject))
					if (Overlap(body.Bounds(), trigger.Bounds()))
						now.Add((body, trigger));
			foreach (var pair in now)
				Message(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var pair in touching.Except(now))
				Message(pair, "OnTriggerExit");
			touching = now;
		}

		internal static void Clear() => touching.Clear();

		static bool Overlap((N.Vector3 min, N.Vector3 max) a, (N.Vector3 min, N.Vector3 max) b) {
			N.Vector3 low = N.Vector3.Max(a.min, b.min), high = N.Vector3.Min(a.max, b.max);
			return N.Vector3.Min(low, high) == low;
		}

		static void Message((Collider body, Collider trigger) pair, string message) {
			PlayerLoop.SendToAll(pair.trigger.gameObject, message, pair.body);
			PlayerLoop.SendToAll(pair.body.gameObject, message, pair.trigger);
		}
	}
}
