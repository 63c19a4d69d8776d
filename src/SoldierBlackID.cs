/// <summary>
/// Holds five string keys prefixed "SoldierBlack/", including a Cart entry beside body, front
/// suspension, icon and wheel.
/// </summary>
public class SoldierBlackID
{
	public static string BODY = "SoldierBlack/Body";

	public static string CART = "SoldierBlack/Cart";

	public static string FRONTSUSPENSION = "SoldierBlack/FrontSuspension";

	public static string ICON = "SoldierBlack/Icon";

	public static string WHEEL = "SoldierBlack/Wheel";
}
