// Unity engine stand-in: CharacterController, a capsule moved by Move (no collision response: the move is taken whole).
namespace UnityEngine
{
	public class CharacterController : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;

		Vector3 m_Velocity;

		internal override Bounds LocalBounds() { return new Bounds(center, CapsuleCollider.CapsuleSize(radius, height, 1)); }

		public Vector3 velocity { get { return m_Velocity; } }

		public CollisionFlags Move(Vector3 motion)
		{
			transform.position += motion;
			m_Velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
			return CollisionFlags.None;
		}
	}

	public enum CollisionFlags
	{
		None = 0
	}
}
