/// <summary>
/// Holds five string keys prefixed "SpeedsterGreen/", one each for back suspension, body, front
/// suspension, icon and wheel.
/// </summary>
public class SpeedsterGreenID
{
	public static string BACKSUSPENSION = "SpeedsterGreen/BackSuspension";

	public static string BODY = "SpeedsterGreen/Body";

	public static string FRONTSUSPENSION = "SpeedsterGreen/FrontSuspension";

	public static string ICON = "SpeedsterGreen/Icon";

	public static string WHEEL = "SpeedsterGreen/Wheel";
}
