/// <summary>
/// Holds five string keys prefixed "SoldierOlive/", including a Cart entry beside body, front
/// suspension, icon and wheel.
/// </summary>
public class SoldierOliveID
{
	public static string BODY = "SoldierOlive/Body";

	public static string CART = "SoldierOlive/Cart";

	public static string FRONTSUSPENSION = "SoldierOlive/FrontSuspension";

	public static string ICON = "SoldierOlive/Icon";

	public static string WHEEL = "SoldierOlive/Wheel";
}
