/// <summary>
/// Holds five string keys prefixed "TinyYellow/" for back suspension, body, front suspension, icon
/// and wheel.
/// </summary>
public class TinyYellowID
{
	public static string BACKSUSPENSION = "TinyYellow/BackSuspension";

	public static string BODY = "TinyYellow/Body";

	public static string FRONTSUSPENSION = "TinyYellow/FrontSuspension";

	public static string ICON = "TinyYellow/Icon";

	public static string WHEEL = "TinyYellow/Wheel";
}
