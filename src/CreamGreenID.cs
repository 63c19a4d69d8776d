/// <summary>
/// Holds five string keys prefixed "CreamGreen/"; every part name except Icon begins with Retro, as
/// in "CreamGreen/RetroBody".
/// </summary>
public class CreamGreenID
{
	public static string ICON = "CreamGreen/Icon";

	public static string RETROBACKSUSPENSION = "CreamGreen/RetroBackSuspension";

	public static string RETROBODY = "CreamGreen/RetroBody";

	public static string RETROFRONTSUSPENSION = "CreamGreen/RetroFrontSuspension";

	public static string RETROWHEEL = "CreamGreen/RetroWheel";
}
