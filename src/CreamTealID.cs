/// <summary>
/// Holds five string keys prefixed "CreamTeal/"; apart from Icon, every part name carries a Retro
/// prefix, like "CreamTeal/RetroFrontSuspension".
/// </summary>
public class CreamTealID
{
	public static string ICON = "CreamTeal/Icon";

	public static string RETROBACKSUSPENSION = "CreamTeal/RetroBackSuspension";

	public static string RETROBODY = "CreamTeal/RetroBody";

	public static string RETROFRONTSUSPENSION = "CreamTeal/RetroFrontSuspension";

	public static string RETROWHEEL = "CreamTeal/RetroWheel";
}
