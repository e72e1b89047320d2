// Unity engine stand-in: Rigidbody; a non-kinematic body moves by its velocity each frame (no forces, gravity or contacts).
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity = Vector3.zero;
		public bool isKinematic;
		public bool useGravity = true;

		internal override void EngineUpdate(float deltaTime)
		{
			if (!isKinematic)
				transform.position += velocity * deltaTime;
		}
	}
}
