/// <summary>
/// Holds four string keys prefixed "E1/", with no front suspension entry.
/// </summary>
public class E1ID
{
	public static string BACKSUSPENSION = "E1/BackSuspension";

	public static string BODY = "E1/Body";

	public static string ICON = "E1/Icon";

	public static string WHEEL = "E1/Wheel";
}
