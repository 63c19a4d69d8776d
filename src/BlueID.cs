/// <summary>
/// Holds four string keys prefixed "Blue/", one of them named Wells.
/// </summary>
public class BlueID
{
	public static string BODY = "Blue/Body";

	public static string ICON = "Blue/Icon";

	public static string WELLS = "Blue/Wells";

	public static string WHEEL = "Blue/Wheel";
}
