/// <summary>
/// A finger on the screen, which InputManager hands to the widgets of the page on top.
/// </summary>
public class Finger
{
	public FakeTouch Touch { get; set; }
}
