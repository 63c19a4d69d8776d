// Engine stand-in: UnityEngine.WheelHit, where a wheel touches the ground.
namespace UnityEngine
{
	public struct WheelHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float forwardSlip;
		public Collider collider;
	}
}
