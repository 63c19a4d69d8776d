/// <summary>
/// Holds five string keys prefixed "RocketOrange/", one each for back suspension, body, front
/// suspension, icon and wheel.
/// </summary>
public class RocketOrangeID
{
	public static string BACKSUSPENSION = "RocketOrange/BackSuspension";

	public static string BODY = "RocketOrange/Body";

	public static string FRONTSUSPENSION = "RocketOrange/FrontSuspension";

	public static string ICON = "RocketOrange/Icon";

	public static string WHEEL = "RocketOrange/Wheel";
}
