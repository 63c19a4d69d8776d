/// <summary>
/// Holds five static string keys of the form "American/" plus a part name, including a back
/// suspension.
/// </summary>
public class AmericanID
{
	public static string BACKSUSPENSION = "American/BackSuspension";

	public static string BODY = "American/Body";

	public static string FRONTSUSPENSION = "American/FrontSuspension";

	public static string ICON = "American/Icon";

	public static string WHEEL = "American/Wheel";
}
