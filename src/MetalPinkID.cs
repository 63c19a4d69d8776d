/// <summary>
/// Holds four string keys prefixed "MetalPink/": body, front suspension, icon, wheel.
/// </summary>
public class MetalPinkID
{
	public static string BODY = "MetalPink/Body";

	public static string FRONTSUSPENSION = "MetalPink/FrontSuspension";

	public static string ICON = "MetalPink/Icon";

	public static string WHEEL = "MetalPink/Wheel";
}
