// Engine stand-in: UnityEngine.MeshRenderer.
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
		public Material sharedMaterial;
	}
}
