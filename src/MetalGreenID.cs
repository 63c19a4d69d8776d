/// <summary>
/// Holds four string keys prefixed "MetalGreen/": body, front suspension, icon, wheel.
/// </summary>
public class MetalGreenID
{
	public static string BODY = "MetalGreen/Body";

	public static string FRONTSUSPENSION = "MetalGreen/FrontSuspension";

	public static string ICON = "MetalGreen/Icon";

	public static string WHEEL = "MetalGreen/Wheel";
}
