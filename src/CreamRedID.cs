/// <summary>
/// Holds five string keys prefixed "CreamRed/"; each part name other than Icon starts with Retro,
/// such as "CreamRed/RetroWheel".
/// </summary>
public class CreamRedID
{
	public static string ICON = "CreamRed/Icon";

	public static string RETROBACKSUSPENSION = "CreamRed/RetroBackSuspension";

	public static string RETROBODY = "CreamRed/RetroBody";

	public static string RETROFRONTSUSPENSION = "CreamRed/RetroFrontSuspension";

	public static string RETROWHEEL = "CreamRed/RetroWheel";
}
