/// <summary>
/// Holds four string keys prefixed "EnforcerBlack/" for body, front suspension, icon and wheel.
/// </summary>
public class EnforcerBlackID
{
	public static string BODY = "EnforcerBlack/Body";

	public static string FRONTSUSPENSION = "EnforcerBlack/FrontSuspension";

	public static string ICON = "EnforcerBlack/Icon";

	public static string WHEEL = "EnforcerBlack/Wheel";
}
