// Engine stand-in: UnityEngine.WaitForFixedUpdate; a coroutine that yields it goes on after the
// next physics step.
namespace UnityEngine
{
	public sealed class WaitForFixedUpdate
	{
	}
}
