/// <summary>
/// Holds four string keys prefixed "E3/", with no front suspension entry.
/// </summary>
public class E3ID
{
	public static string BACKSUSPENSION = "E3/BackSuspension";

	public static string BODY = "E3/Body";

	public static string ICON = "E3/Icon";

	public static string WHEEL = "E3/Wheel";
}
