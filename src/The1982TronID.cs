/// <summary>
/// Holds four string keys prefixed "The1982Tron/" for body, front suspension, icon and wheel.
/// </summary>
public class The1982TronID
{
	public static string BODY = "The1982Tron/Body";

	public static string FRONTSUSPENSION = "The1982Tron/FrontSuspension";

	public static string ICON = "The1982Tron/Icon";

	public static string WHEEL = "The1982Tron/Wheel";
}
