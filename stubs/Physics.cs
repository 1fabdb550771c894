// Stand-in for Unity's physics and camera: box colliders, trigger messages, raycasts, a
// velocity-only rigidbody and a perspective camera. No real physics engine.
using System;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A box of the given size at its object's position.</summary>
	public class Collider : Component
	{
		public Vector3 size = Vector3.one;
		public Bounds bounds => new Bounds(transform.position, size);
	}

	public class Collision { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		/// <summary>The engine's default force mode on its fixed step of 0.02 s.</summary>
		public void AddForce(Vector3 force) => velocity += force * 0.02f;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
	}

	public static class Physics
	{
		/// <summary>Moves rigidbodies by their velocity, then sends OnTriggerEnter for each pair of colliders that began to overlap.</summary>
		internal static void Step()
		{
			foreach (Rigidbody r in Engine.Active<Rigidbody>().ToList())
				r.transform.position += r.velocity * Time.deltaTime;
			Collider[] all = Engine.Active<Collider>().Where(c => !Engine.destroyQueue.Contains(c.gameObject)).ToArray();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
					Engine.Colliding(all[i], all[j], all[i].bounds.Intersects(all[j].bounds));
		}

		/// <summary>The nearest collider on the mask's layers that the ray meets.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			foreach (Collider c in Engine.Active<Collider>().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
			{
				float near = 0, far = maxDistance;
				Bounds b = c.bounds;
				bool miss = false;
				for (int a = 0; a < 3 && !miss; a++)
				{
					float o = ((Vector4) ray.origin)[a], d = ((Vector4) ray.direction)[a], lo = ((Vector4) b.min)[a], hi = ((Vector4) b.max)[a];
					if (Math.Abs(d) < 1E-9f) { miss = o < lo || o > hi; continue; }
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
					miss = near > far;
				}
				if (!miss && near < hitInfo.distance) hitInfo = new RaycastHit { collider = c, distance = near };
			}
			return hitInfo.collider != null;
		}
	}

	/// <summary>A perspective camera looking along its transform's forward.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000;
		bool projectionSet;
		Matrix4x4 projection;

		public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		float aspect => (float) Screen.width / Screen.height;

		public Matrix4x4 projectionMatrix
		{
			get { return projectionSet ? projection : Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane); }
			set { projection = value; projectionSet = true; }
		}

		/// <summary>World to camera space, where the camera looks down -z as in Unity.</summary>
		public Matrix4x4 worldToCameraMatrix
		{
			get
			{
				Matrix4x4 flip = Matrix4x4.identity;
				flip[2, 2] = -1;
				return flip * Matrix4x4.TRS(transform.position, transform.rotation).inverse;
			}
		}

		/// <summary>The ray from the camera through a screen pixel (origin bottom left).</summary>
		public Ray ScreenPointToRay(Vector3 p)
		{
			float t = (float) Math.Tan(fieldOfView * Math.PI / 360);
			var d = new Vector3((2 * p.x / Screen.width - 1) * t * aspect, (2 * p.y / Screen.height - 1) * t, 1);
			return new Ray(transform.position, transform.rotation * d);
		}
	}
}
