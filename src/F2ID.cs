/// <summary>
/// Holds six string keys under "F2/"; all are capitalised after the slash except the lowercase
/// iconFireB entry.
/// </summary>
public class F2ID
{
	public static string BACKSUSPENSION = "F2/BackSuspension";

	public static string BODY = "F2/Body";

	public static string FRONTSUSPENSION = "F2/FrontSuspension";

	public static string ICON = "F2/Icon";

	public static string WHEEL = "F2/Wheel";

	public static string ICONFIREB = "F2/iconFireB";
}
