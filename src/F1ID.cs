/// <summary>
/// Holds six string keys under "F1/"; apart from Icon, every part name after the slash starts
/// lowercase.
/// </summary>
public class F1ID
{
	public static string ICON = "F1/Icon";

	public static string BACKSUSPENSION = "F1/backSuspension";

	public static string BODY = "F1/body";

	public static string FRONTSUSPENSION = "F1/frontSuspension";

	public static string ICONFIREA = "F1/iconFireA";

	public static string WHEEL = "F1/wheel";
}
