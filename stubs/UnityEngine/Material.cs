// Engine stand-in: UnityEngine.Material. It keeps its colour.
namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
	}
}
