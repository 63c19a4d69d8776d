// Engine stand-in: UnityEngine.JointSpring.
namespace UnityEngine
{
	public struct JointSpring
	{
		public float spring;
		public float damper;
	}
}
