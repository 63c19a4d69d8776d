/// <summary>
/// Holds six string keys prefixed "TokyoRed/", with separate BackWheel and FrontWheel entries
/// alongside body, both suspensions and the icon.
/// </summary>
public class TokyoRedID
{
	public static string BACKSUSPENSION = "TokyoRed/BackSuspension";

	public static string BACKWHEEL = "TokyoRed/BackWheel";

	public static string BODY = "TokyoRed/Body";

	public static string FRONTSUSPENSION = "TokyoRed/FrontSuspension";

	public static string FRONTWHEEL = "TokyoRed/FrontWheel";

	public static string ICON = "TokyoRed/Icon";
}
