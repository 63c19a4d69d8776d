/// <summary>
/// Holds five string keys prefixed "SoldierSand/", including a Cart entry beside body, front
/// suspension, icon and wheel.
/// </summary>
public class SoldierSandID
{
	public static string BODY = "SoldierSand/Body";

	public static string CART = "SoldierSand/Cart";

	public static string FRONTSUSPENSION = "SoldierSand/FrontSuspension";

	public static string ICON = "SoldierSand/Icon";

	public static string WHEEL = "SoldierSand/Wheel";
}
