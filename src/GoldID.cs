/// <summary>
/// Holds five string keys prefixed "Gold/", with separate WheelBack and WheelFront entries.
/// </summary>
public class GoldID
{
	public static string BODY = "Gold/Body";

	public static string FRONTSUSPENSION = "Gold/FrontSuspension";

	public static string ICON = "Gold/Icon";

	public static string WHEELBACK = "Gold/WheelBack";

	public static string WHEELFRONT = "Gold/WheelFront";
}
