/// <summary>
/// Holds four string keys prefixed "Yellow/", one of them named Wells.
/// </summary>
public class YellowID
{
	public static string BODY = "Yellow/Body";

	public static string ICON = "Yellow/Icon";

	public static string WELLS = "Yellow/Wells";

	public static string WHEEL = "Yellow/Wheel";
}
