// Engine stand-in: UnityEngine.BoxCollider, a box in the x-y plane (depth is not used).
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal override Vector3[] ContactPoints()
		{
			Vector3 half = size / 2f;
			return new[]
			{
				transform.TransformPoint(center + new Vector3(-half.x, -half.y, 0f)),
				transform.TransformPoint(center + new Vector3(half.x, -half.y, 0f)),
				transform.TransformPoint(center + new Vector3(half.x, half.y, 0f)),
				transform.TransformPoint(center + new Vector3(-half.x, half.y, 0f))
			};
		}

		// The point's depth under the box's top face, and that face's normal; false outside.
		internal bool Contains(Vector3 point, out float depth, out Vector3 normal)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (point - transform.TransformPoint(center));
			Vector3 scale = transform.lossyScale;
			float halfWidth = size.x * Mathf.Abs(scale.x) / 2f;
			float halfHeight = size.y * Mathf.Abs(scale.y) / 2f;
			normal = transform.rotation * Vector3.up;
			depth = halfHeight - local.y;
			return Mathf.Abs(local.x) <= halfWidth && Mathf.Abs(local.y) <= halfHeight;
		}
	}
}
