/// <summary>
/// Holds four string keys prefixed "The1982Clu/" for body, front suspension, icon and wheel.
/// </summary>
public class The1982CluID
{
	public static string BODY = "The1982Clu/Body";

	public static string FRONTSUSPENSION = "The1982Clu/FrontSuspension";

	public static string ICON = "The1982Clu/Icon";

	public static string WHEEL = "The1982Clu/Wheel";
}
