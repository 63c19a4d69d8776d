/// <summary>
/// Holds five string keys prefixed "Dirt450ccOrange/", one each for back suspension, body, front
/// suspension, icon and wheel.
/// </summary>
public class Dirt450ccOrangeID
{
	public static string BACKSUSPENSION = "Dirt450ccOrange/BackSuspension";

	public static string BODY = "Dirt450ccOrange/Body";

	public static string FRONTSUSPENSION = "Dirt450ccOrange/FrontSuspension";

	public static string ICON = "Dirt450ccOrange/Icon";

	public static string WHEEL = "Dirt450ccOrange/Wheel";
}
