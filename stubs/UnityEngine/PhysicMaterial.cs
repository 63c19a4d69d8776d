// Engine stand-in: UnityEngine.PhysicMaterial. None is shipped; the stand-in's contacts use fixed
// friction.
namespace UnityEngine
{
	public class PhysicMaterial : Object
	{
	}
}
