using UnityEngine;

/// <summary>
/// Emits its particles where it is told to, shared by whoever needs those effects.
/// </summary>
public class EmitterController : MonoBehaviour
{
	public void Emit(Vector3 position)
	{
		EmitWithVelocity(position, Vector3.zero);
	}

	public void EmitWithVelocity(Vector3 position, Vector3 velocity)
	{
		transform.position = position;
		ParticleEmitter emitter = particleEmitter;
		if (emitter != null)
		{
			emitter.worldVelocity = velocity;
			emitter.Emit();
		}
	}

	public void SetLayer(int layer)
	{
		gameObject.SetLayer(layer);
	}

	/// <summary>
	/// Back where it waits, before a new run uses it.
	/// </summary>
	public void Reset()
	{
		transform.position = GameSettings.OutOfWorldVector;
	}
}
