/// <summary>
/// Holds four static string keys, each "AlienBlack/" followed by a part name.
/// </summary>
public class AlienBlackID
{
	public static string BODY = "AlienBlack/Body";

	public static string FRONTSUSPENSION = "AlienBlack/FrontSuspension";

	public static string ICON = "AlienBlack/Icon";

	public static string WHEEL = "AlienBlack/Wheel";
}
