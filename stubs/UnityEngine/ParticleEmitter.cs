// Engine stand-in: UnityEngine.ParticleEmitter (Unity 4's legacy particles). It draws nothing.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public Vector3 worldVelocity;

		public void Emit()
		{
		}
	}
}
