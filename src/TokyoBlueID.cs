/// <summary>
/// Holds six string keys prefixed "TokyoBlue/", naming its wheels BackWheel and FrontWheel, the
/// reverse word order of the WheelBack entries in GoldID.
/// </summary>
public class TokyoBlueID
{
	public static string BACKSUSPENSION = "TokyoBlue/BackSuspension";

	public static string BACKWHEEL = "TokyoBlue/BackWheel";

	public static string BODY = "TokyoBlue/Body";

	public static string FRONTSUSPENSION = "TokyoBlue/FrontSuspension";

	public static string FRONTWHEEL = "TokyoBlue/FrontWheel";

	public static string ICON = "TokyoBlue/Icon";
}
