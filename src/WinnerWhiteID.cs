/// <summary>
/// Holds five string keys prefixed "WinnerWhite/", one each for back suspension, body, front
/// suspension, icon and wheel.
/// </summary>
public class WinnerWhiteID
{
	public static string BACKSUSPENSION = "WinnerWhite/BackSuspension";

	public static string BODY = "WinnerWhite/Body";

	public static string FRONTSUSPENSION = "WinnerWhite/FrontSuspension";

	public static string ICON = "WinnerWhite/Icon";

	public static string WHEEL = "WinnerWhite/Wheel";
}
