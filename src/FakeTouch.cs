using UnityEngine;

/// <summary>
/// A touch on the screen, in pixels from the bottom left corner.
/// </summary>
public class FakeTouch
{
	public Vector3 position;
}
