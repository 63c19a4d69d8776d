/// <summary>
/// Holds five string keys prefixed "RapidoBlack/", one each for back suspension, body, front
/// suspension, icon and wheel.
/// </summary>
public class RapidoBlackID
{
	public static string BACKSUSPENSION = "RapidoBlack/BackSuspension";

	public static string BODY = "RapidoBlack/Body";

	public static string FRONTSUSPENSION = "RapidoBlack/FrontSuspension";

	public static string ICON = "RapidoBlack/Icon";

	public static string WHEEL = "RapidoBlack/Wheel";
}
