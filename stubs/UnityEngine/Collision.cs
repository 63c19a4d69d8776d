// Engine stand-in: UnityEngine.Collision, what OnCollisionEnter and OnCollisionStay get.
namespace UnityEngine
{
	public class Collision
	{
		public ContactPoint[] contacts;
		public Vector3 relativeVelocity;
	}
}
