/// <summary>
/// Holds five string keys prefixed "Green/" for both suspensions, body, icon and wheel.
/// </summary>
public class GreenID
{
	public static string BACKSUSPENSION = "Green/BackSuspension";

	public static string BODY = "Green/Body";

	public static string FRONTSUSPENSION = "Green/FrontSuspension";

	public static string ICON = "Green/Icon";

	public static string WHEEL = "Green/Wheel";
}
