// Stand-in for the Unity engine's physics: box and sphere colliders for raycasts and trigger
// overlaps, a Rigidbody that holds its settings and moves when kinematic, and Camera projection
// (orthographic and perspective) that agrees with ScreenPointToRay.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public float mass = 1;
		public float drag, angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic;
		public bool freezeRotation;
		public Vector3 velocity;
		public RigidbodyInterpolation interpolation;
		/// <summary>
		/// Moves the transform at once; Unity moves a kinematic body during the next physics step
		/// instead.
		/// </summary>
		public void MovePosition(Vector3 position) { transform.position = position; }
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			// Acceleration is divided by mass here, unlike Unity, where it ignores mass the way
			// VelocityChange does.
			if (!isKinematic) velocity += mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? force / (mode == ForceMode.Impulse ? mass : 1) : force * Time.deltaTime / mass;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial material;
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}
		internal virtual bool Raycast(Ray ray, out float distance, out Vector3 normal) { distance = 0; normal = Vector3.up; return false; }
		internal virtual Vector3 Center { get { return transform.position; } }
		internal virtual float Radius { get { return 0; } }
		internal bool Overlaps(Collider other)
		{
			SphereCollider s = this as SphereCollider ?? other as SphereCollider;
			Collider o = s == this ? other : this;
			if (o is BoxCollider) return ((BoxCollider)o).Distance(s.Center) <= s.Radius;
			if (s != null) return Vector3.Distance(s.Center, o.Center) <= s.Radius + o.Radius;
			BoxCollider a = (BoxCollider)this, b = (BoxCollider)other;
			return a.Distance(b.Center) <= b.HalfDiagonal || b.Distance(a.Center) <= a.HalfDiagonal;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Vector3 Center { get { return transform.TransformPoint(center); } }
		internal float HalfDiagonal { get { return 0; } }
		// Distance from a world point to the box, zero inside.
		internal float Distance(Vector3 world)
		{
			Vector3 l = transform.InverseTransformPoint(world) - center;
			Vector3 h = size * 0.5f;
			Vector3 d = new Vector3(Mathf.Max(Mathf.Abs(l.x) - h.x, 0), Mathf.Max(Mathf.Abs(l.y) - h.y, 0), Mathf.Max(Mathf.Abs(l.z) - h.z, 0));
			return Vector3.Scale(d, transform.lossyScale).magnitude;
		}
		internal override bool Raycast(Ray ray, out float distance, out Vector3 normal)
		{
			// Slab test in the box's own space, scaled back to world distance.
			Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o;
			Vector3 h = size * 0.5f;
			float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
			int axis = 1;
			float sign = 1;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(d[i]) < 1e-9f)
				{
					if (Mathf.Abs(o[i]) > h[i]) { distance = 0; normal = Vector3.up; return false; }
					continue;
				}
				float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
				float s = -1;
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; s = 1; }
				if (t1 > tMin) { tMin = t1; axis = i; sign = s * Mathf.Sign(d[i]); }
				tMax = Mathf.Min(tMax, t2);
			}
			distance = Mathf.Max(tMin, 0);
			Vector3 n = Vector3.zero;
			n[axis] = sign;
			normal = transform.TransformDirection(n).normalized;
			return tMax >= Mathf.Max(tMin, 0);
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Vector3 Center { get { return transform.TransformPoint(center); } }
		internal override float Radius
		{
			get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); }
		}
		internal override bool Raycast(Ray ray, out float distance, out Vector3 normal)
		{
			Vector3 m = ray.origin - Center;
			float b = Vector3.Dot(m, ray.direction), c = m.sqrMagnitude - Radius * Radius;
			float disc = b * b - c;
			distance = 0;
			normal = Vector3.up;
			if (disc < 0 || (c > 0 && b > 0)) return false;
			distance = Mathf.Max(-b - Mathf.Sqrt(disc), 0);
			normal = (ray.GetPoint(distance) - Center).normalized;
			return true;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		/// <summary>
		/// This covers every layer; in Unity the default mask leaves out the Ignore Raycast layer.
		/// </summary>
		public const int DefaultRaycastLayers = ~0;

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			return Raycast(ray.origin, ray.direction, out hit, distance, layerMask);
		}
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray, out hit, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) { return Raycast(origin, direction, out hit, distance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			// Nearest hit first, against enabled box and sphere colliders on the layers of the mask.
			Ray ray = new Ray(origin, direction);
			hit = new RaycastHit();
			bool found = false;
			foreach (Collider c in Engine.objects.Where(o => o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0).SelectMany(o => o.components.OfType<Collider>()).ToList())
			{
				float d;
				Vector3 n;
				// A collider that contains the ray origin is hit at distance 0 here, while Unity's
				// raycast does not detect it.
				if (!c.enabled || c.destroyed || !c.Raycast(ray, out d, out n) || d > distance) continue;
				if (!found || d < hit.distance)
				{
					found = true;
					hit = new RaycastHit { point = ray.GetPoint(d), normal = n, distance = d, collider = c };
				}
			}
			return found;
		}
	}

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5;
		public float fieldOfView = 60;
		public float depth;
		public int cullingMask = -1;
		public Rect rect = new Rect(0, 0, 1, 1);

		// The enabled camera tagged MainCamera, as in Unity.
		public static Camera main
		{
			get
			{
				return Engine.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera")
					.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		float Aspect { get { return (rect.width * Screen.width) / (rect.height * Screen.height); } }

		public Ray ScreenPointToRay(Vector3 screen)
		{
			// Viewport coordinates from -1 to 1 across this camera's rect.
			float vx = ((screen.x / Screen.width - rect.x) / rect.width) * 2 - 1;
			float vy = ((screen.y / Screen.height - rect.y) / rect.height) * 2 - 1;
			if (orthographic)
			{
				Vector3 origin = transform.position + transform.right * (vx * orthographicSize * Aspect) + transform.up * (vy * orthographicSize);
				return new Ray(origin, transform.forward);
			}
			float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			Vector3 dir = transform.forward + transform.right * (vx * h * Aspect) + transform.up * (vy * h);
			return new Ray(transform.position, dir);
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			float vx, vy;
			if (orthographic)
			{
				vx = l.x / (orthographicSize * Aspect);
				vy = l.y / orthographicSize;
			}
			else
			{
				float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
				vx = l.x / (l.z * h * Aspect);
				vy = l.y / (l.z * h);
			}
			return new Vector3(((vx + 1) * 0.5f * rect.width + rect.x) * Screen.width, ((vy + 1) * 0.5f * rect.height + rect.y) * Screen.height, l.z);
		}
	}
}
