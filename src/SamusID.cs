/// <summary>
/// Holds four string keys prefixed "Samus/" for body, front suspension, icon, wheel.
/// </summary>
public class SamusID
{
	public static string BODY = "Samus/Body";

	public static string FRONTSUSPENSION = "Samus/FrontSuspension";

	public static string ICON = "Samus/Icon";

	public static string WHEEL = "Samus/Wheel";
}
