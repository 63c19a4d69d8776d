using UnityEngine;

/// <summary>
/// A touch on the screen, in pixels from the bottom left corner, and its phase.
/// </summary>
public class FakeTouch
{
	public Vector3 position;
	public TouchPhase phase;
}
