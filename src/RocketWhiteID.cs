/// <summary>
/// Holds five string keys prefixed "RocketWhite/", one each for back suspension, body, front
/// suspension, icon and wheel.
/// </summary>
public class RocketWhiteID
{
	public static string BACKSUSPENSION = "RocketWhite/BackSuspension";

	public static string BODY = "RocketWhite/Body";

	public static string FRONTSUSPENSION = "RocketWhite/FrontSuspension";

	public static string ICON = "RocketWhite/Icon";

	public static string WHEEL = "RocketWhite/Wheel";
}
