/// <summary>
/// Holds five string keys prefixed "WinnerOrange/", one each for back suspension, body, front
/// suspension, icon and wheel.
/// </summary>
public class WinnerOrangeID
{
	public static string BACKSUSPENSION = "WinnerOrange/BackSuspension";

	public static string BODY = "WinnerOrange/Body";

	public static string FRONTSUSPENSION = "WinnerOrange/FrontSuspension";

	public static string ICON = "WinnerOrange/Icon";

	public static string WHEEL = "WinnerOrange/Wheel";
}
