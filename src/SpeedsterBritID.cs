/// <summary>
/// Holds five string keys prefixed "SpeedsterBrit/", one each for back suspension, body, front
/// suspension, icon and wheel.
/// </summary>
public class SpeedsterBritID
{
	public static string BACKSUSPENSION = "SpeedsterBrit/BackSuspension";

	public static string BODY = "SpeedsterBrit/Body";

	public static string FRONTSUSPENSION = "SpeedsterBrit/FrontSuspension";

	public static string ICON = "SpeedsterBrit/Icon";

	public static string WHEEL = "SpeedsterBrit/Wheel";
}
