/// <summary>
/// Holds four string keys prefixed "E2/", with no front suspension entry.
/// </summary>
public class E2ID
{
	public static string BACKSUSPENSION = "E2/BackSuspension";

	public static string BODY = "E2/Body";

	public static string ICON = "E2/Icon";

	public static string WHEEL = "E2/Wheel";
}
