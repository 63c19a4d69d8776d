// Engine stand-in: the physics settings the game sets; the stand-in's physics reads only
// RigidbodyConstraints.FreezeAll.
namespace UnityEngine
{
	public enum RigidbodyInterpolation
	{
		None,
		Interpolate
	}

	public enum CollisionDetectionMode
	{
		Continuous
	}

	public enum RigidbodyConstraints
	{
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeAll = 126
	}
}
