// Engine stand-in: UnityEngine.Behaviour, a component that can be turned off.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}
}
