/// <summary>
/// Holds five string keys prefixed "RocketRed/" for back suspension, body, front suspension, icon
/// and wheel.
/// </summary>
public class RocketRedID
{
	public static string BACKSUSPENSION = "RocketRed/BackSuspension";

	public static string BODY = "RocketRed/Body";

	public static string FRONTSUSPENSION = "RocketRed/FrontSuspension";

	public static string ICON = "RocketRed/Icon";

	public static string WHEEL = "RocketRed/Wheel";
}
