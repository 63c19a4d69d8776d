/// <summary>
/// Holds five string keys prefixed "TinyWhite/" for back suspension, body, front suspension, icon
/// and wheel.
/// </summary>
public class TinyWhiteID
{
	public static string BACKSUSPENSION = "TinyWhite/BackSuspension";

	public static string BODY = "TinyWhite/Body";

	public static string FRONTSUSPENSION = "TinyWhite/FrontSuspension";

	public static string ICON = "TinyWhite/Icon";

	public static string WHEEL = "TinyWhite/Wheel";
}
