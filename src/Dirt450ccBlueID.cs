/// <summary>
/// Holds five string keys prefixed "Dirt450ccBlue/" for back and front suspension, body, icon and
/// wheel.
/// </summary>
public class Dirt450ccBlueID
{
	public static string BACKSUSPENSION = "Dirt450ccBlue/BackSuspension";

	public static string BODY = "Dirt450ccBlue/Body";

	public static string FRONTSUSPENSION = "Dirt450ccBlue/FrontSuspension";

	public static string ICON = "Dirt450ccBlue/Icon";

	public static string WHEEL = "Dirt450ccBlue/Wheel";
}
