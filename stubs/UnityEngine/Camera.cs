// Engine stand-in: UnityEngine.Camera. It holds its values and draws nothing.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public int cullingMask = -1;

		public float orthographicSize = 5f;
	}
}
