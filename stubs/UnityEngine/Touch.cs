// Engine stand-in: UnityEngine.Touch, a finger on the screen in one frame, in pixels from the
// bottom left corner, and its TouchPhase.
namespace UnityEngine
{
	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Ended
	}
}
