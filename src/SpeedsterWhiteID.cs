/// <summary>
/// Holds five string keys prefixed "SpeedsterWhite/", one each for back suspension, body, front
/// suspension, icon and wheel.
/// </summary>
public class SpeedsterWhiteID
{
	public static string BACKSUSPENSION = "SpeedsterWhite/BackSuspension";

	public static string BODY = "SpeedsterWhite/Body";

	public static string FRONTSUSPENSION = "SpeedsterWhite/FrontSuspension";

	public static string ICON = "SpeedsterWhite/Icon";

	public static string WHEEL = "SpeedsterWhite/Wheel";
}
