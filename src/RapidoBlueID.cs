/// <summary>
/// Holds five string keys prefixed "RapidoBlue/" for back suspension, body, front suspension, icon
/// and wheel.
/// </summary>
public class RapidoBlueID
{
	public static string BACKSUSPENSION = "RapidoBlue/BackSuspension";

	public static string BODY = "RapidoBlue/Body";

	public static string FRONTSUSPENSION = "RapidoBlue/FrontSuspension";

	public static string ICON = "RapidoBlue/Icon";

	public static string WHEEL = "RapidoBlue/Wheel";
}
