// Engine stand-in: the physics settings the game sets; the stand-in's physics reads only
// RigidbodyConstraints.FreezeAll.
namespace UnityEngine
{
	public enum RigidbodyInterpolation
	{
		None,
		Interpolate,
		Extrapolate
	}

	public enum CollisionDetectionMode
	{
		Discrete,
		Continuous,
		ContinuousDynamic
	}

	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeAll = 126
	}
}
