// Engine stand-in: UnityEngine.TrailRenderer. It keeps its trail time and draws nothing.
namespace UnityEngine
{
	public class TrailRenderer : Renderer
	{
		public float time;
	}
}
