/// <summary>
/// Holds five string keys prefixed "RapidoRed/" for back suspension, body, front suspension, icon
/// and wheel.
/// </summary>
public class RapidoRedID
{
	public static string BACKSUSPENSION = "RapidoRed/BackSuspension";

	public static string BODY = "RapidoRed/Body";

	public static string FRONTSUSPENSION = "RapidoRed/FrontSuspension";

	public static string ICON = "RapidoRed/Icon";

	public static string WHEEL = "RapidoRed/Wheel";
}
