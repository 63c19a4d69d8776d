/// <summary>
/// Holds five static string keys, each the text "DaredevilOrange/" followed by a part name such as
/// BackSuspension or Icon.
/// </summary>
public class DaredevilOrangeID
{
	public static string BACKSUSPENSION = "DaredevilOrange/BackSuspension";

	public static string BODY = "DaredevilOrange/Body";

	public static string FRONTSUSPENSION = "DaredevilOrange/FrontSuspension";

	public static string ICON = "DaredevilOrange/Icon";

	public static string WHEEL = "DaredevilOrange/Wheel";
}
