/// <summary>
/// Holds five string keys prefixed "WinnerYellow/", one each for back suspension, body, front
/// suspension, icon and wheel.
/// </summary>
public class WinnerYellowID
{
	public static string BACKSUSPENSION = "WinnerYellow/BackSuspension";

	public static string BODY = "WinnerYellow/Body";

	public static string FRONTSUSPENSION = "WinnerYellow/FrontSuspension";

	public static string ICON = "WinnerYellow/Icon";

	public static string WHEEL = "WinnerYellow/Wheel";
}
