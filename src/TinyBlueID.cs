/// <summary>
/// Holds five string keys prefixed "TinyBlue/" for back suspension, body, front suspension, icon
/// and wheel.
/// </summary>
public class TinyBlueID
{
	public static string BACKSUSPENSION = "TinyBlue/BackSuspension";

	public static string BODY = "TinyBlue/Body";

	public static string FRONTSUSPENSION = "TinyBlue/FrontSuspension";

	public static string ICON = "TinyBlue/Icon";

	public static string WHEEL = "TinyBlue/Wheel";
}
