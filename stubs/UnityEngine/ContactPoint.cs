// Engine stand-in: UnityEngine.ContactPoint.
namespace UnityEngine
{
	public struct ContactPoint
	{
		/// <summary>
		/// Writable fields here, unlike Unity's read-only properties.
		/// </summary>
		public Vector3 point;
		public Vector3 normal;
		public Collider thisCollider;
		public Collider otherCollider;
	}
}
