/// <summary>
/// Holds six string keys under "F3/"; each is capitalised after the slash except the lowercase
/// iconFireC entry.
/// </summary>
public class F3ID
{
	public static string BACKSUSPENSION = "F3/BackSuspension";

	public static string BODY = "F3/Body";

	public static string FRONTSUSPENSION = "F3/FrontSuspension";

	public static string ICON = "F3/Icon";

	public static string WHEEL = "F3/Wheel";

	public static string ICONFIREC = "F3/iconFireC";
}
