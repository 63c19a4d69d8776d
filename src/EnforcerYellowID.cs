/// <summary>
/// Holds four string keys prefixed "EnforcerYellow/" for body, front suspension, icon and wheel.
/// </summary>
public class EnforcerYellowID
{
	public static string BODY = "EnforcerYellow/Body";

	public static string FRONTSUSPENSION = "EnforcerYellow/FrontSuspension";

	public static string ICON = "EnforcerYellow/Icon";

	public static string WHEEL = "EnforcerYellow/Wheel";
}
