/// <summary>
/// Holds six string keys prefixed "TokyoBlack/", with wheels named BackWheel and FrontWheel, the
/// reverse word order of the WheelBack entries in ChromeID.
/// </summary>
public class TokyoBlackID
{
	public static string BACKSUSPENSION = "TokyoBlack/BackSuspension";

	public static string BACKWHEEL = "TokyoBlack/BackWheel";

	public static string BODY = "TokyoBlack/Body";

	public static string FRONTSUSPENSION = "TokyoBlack/FrontSuspension";

	public static string FRONTWHEEL = "TokyoBlack/FrontWheel";

	public static string ICON = "TokyoBlack/Icon";
}
