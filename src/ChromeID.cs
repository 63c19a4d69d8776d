/// <summary>
/// Holds five string keys prefixed "Chrome/", with separate WheelBack and WheelFront entries
/// instead of one wheel.
/// </summary>
public class ChromeID
{
	public static string BODY = "Chrome/Body";

	public static string FRONTSUSPENSION = "Chrome/FrontSuspension";

	public static string ICON = "Chrome/Icon";

	public static string WHEELBACK = "Chrome/WheelBack";

	public static string WHEELFRONT = "Chrome/WheelFront";
}
