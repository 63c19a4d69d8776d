// Engine stand-in: UnityEngine.SphereCollider; it touches the ground with its lowest point.
namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override Vector3[] ContactPoints()
		{
			return new[] { transform.TransformPoint(center) + Vector3.down * radius * Mathf.Abs(transform.lossyScale.y) };
		}
	}
}
