// Unity engine stand-in: colliders as simple geometry (world bounds from the local shape and the transform).
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		// Axis-aligned world box around the shape.
		public Bounds bounds
		{
			get { return WorldBox(transform, LocalBounds()); }
		}

		// The shape's box in local space.
		internal virtual Bounds LocalBounds() { return new Bounds(Vector3.zero, Vector3.one); }

		// The world box around a local box (the eight corners through the transform).
		internal static Bounds WorldBox(Transform t, Bounds local)
		{
			Vector3 c = local.center, e = local.extents;
			Bounds b = new Bounds(t.TransformPoint(c), Vector3.zero);
			for (int i = 0; i < 8; i++)
				b.Encapsulate(t.TransformPoint(c + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
			return b;
		}

		internal virtual bool OverlapsSphere(Vector3 position, float radius)
		{
			return bounds.SqrDistance(position) <= radius * radius;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override Bounds LocalBounds() { return new Bounds(center, size); }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;

		internal override Bounds LocalBounds() { return new Bounds(center, CapsuleSize(radius, height, direction)); }

		internal static Vector3 CapsuleSize(float radius, float height, int direction)
		{
			Vector3 size = Vector3.one * radius * 2f;
			size[direction] = Math.Max(height, radius * 2f);
			return size;
		}
	}

	// A mesh collider is its mesh's box; without a mesh, a unit box.
	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;

		internal override Bounds LocalBounds() { return sharedMesh != null ? sharedMesh.bounds : base.LocalBounds(); }
	}
}
