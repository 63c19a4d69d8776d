/// <summary>
/// Holds four string keys prefixed "Turquoise/", one of them named Wells.
/// </summary>
public class TurquoiseID
{
	public static string BODY = "Turquoise/Body";

	public static string ICON = "Turquoise/Icon";

	public static string WELLS = "Turquoise/Wells";

	public static string WHEEL = "Turquoise/Wheel";
}
