// Engine stand-in: UnityEngine.Collider. A collider with no Rigidbody above it is static ground.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial material;
		public Vector3 center;

		// The rigidbody that carries the collider, the nearest up the hierarchy.
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body != null)
					{
						return body;
					}
				}
				return null;
			}
		}

		// The points of the collider that can touch the ground, in world space.
		internal virtual Vector3[] ContactPoints()
		{
			return new[] { transform.TransformPoint(center) };
		}
	}
}
