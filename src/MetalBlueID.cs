/// <summary>
/// Holds four string keys prefixed "MetalBlue/": body, front suspension, icon, wheel.
/// </summary>
public class MetalBlueID
{
	public static string BODY = "MetalBlue/Body";

	public static string FRONTSUSPENSION = "MetalBlue/FrontSuspension";

	public static string ICON = "MetalBlue/Icon";

	public static string WHEEL = "MetalBlue/Wheel";
}
