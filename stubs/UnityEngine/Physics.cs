// Unity engine stand-in: Physics queries (OverlapSphere, Raycast) against the colliders' world bounds, RaycastHit and LayerMask.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);
		const int AllLayers = ~0;

		// Enabled colliders of active objects whose layer is in the mask.
		static IEnumerable<Collider> Colliders(int layerMask)
		{
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
			{
				Collider c = (Collider)o;
				if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0)
					yield return c;
			}
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return OverlapSphere(position, radius, AllLayers);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Colliders(layerMask))
				if (c.OverlapsSphere(position, radius))
					found.Add(c);
			return found.ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers);
		}

		// The nearest hit; as in Unity, a collider the ray starts inside is not hit.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (RaycastHit hit in RaycastAll(ray, distance, layerMask))
				if (!found || hit.distance < hitInfo.distance)
				{
					hitInfo = hit;
					found = true;
				}
			return found;
		}

		static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Colliders(layerMask))
			{
				Bounds b = c.bounds;
				float d;
				if (b.Contains(ray.origin) || !b.IntersectRay(ray, out d) || d > distance)
					continue;
				hits.Add(new RaycastHit { point = ray.GetPoint(d), distance = d, collider = c });
			}
			return hits.ToArray();
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;

		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}
}
