/// <summary>
/// Holds four static string keys, each "AlienCamo/" followed by a part name.
/// </summary>
public class AlienCamoID
{
	public static string BODY = "AlienCamo/Body";

	public static string FRONTSUSPENSION = "AlienCamo/FrontSuspension";

	public static string ICON = "AlienCamo/Icon";

	public static string WHEEL = "AlienCamo/Wheel";
}
