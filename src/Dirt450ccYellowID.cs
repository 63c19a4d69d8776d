/// <summary>
/// Holds five string keys prefixed "Dirt450ccYellow/", one each for back suspension, body, front
/// suspension, icon and wheel.
/// </summary>
public class Dirt450ccYellowID
{
	public static string BACKSUSPENSION = "Dirt450ccYellow/BackSuspension";

	public static string BODY = "Dirt450ccYellow/Body";

	public static string FRONTSUSPENSION = "Dirt450ccYellow/FrontSuspension";

	public static string ICON = "Dirt450ccYellow/Icon";

	public static string WHEEL = "Dirt450ccYellow/Wheel";
}
