/// <summary>
/// Holds four string keys prefixed "Toecutter/" for body, front suspension, icon and wheel.
/// </summary>
public class ToecutterID
{
	public static string BODY = "Toecutter/Body";

	public static string FRONTSUSPENSION = "Toecutter/FrontSuspension";

	public static string ICON = "Toecutter/Icon";

	public static string WHEEL = "Toecutter/Wheel";
}
