/// <summary>
/// Holds five string keys prefixed "Red/" for both suspensions, body, icon and wheel.
/// </summary>
public class RedID
{
	public static string BACKSUSPENSION = "Red/BackSuspension";

	public static string BODY = "Red/Body";

	public static string FRONTSUSPENSION = "Red/FrontSuspension";

	public static string ICON = "Red/Icon";

	public static string WHEEL = "Red/Wheel";
}
