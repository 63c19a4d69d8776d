/// <summary>
/// Holds six string keys prefixed "Dirt650CCRedBlue/", with separate WheelBack and WheelFront
/// entries beside body, both suspensions and icon.
/// </summary>
public class Dirt650CCRedBlueID
{
	public static string BACKSUSPENSION = "Dirt650CCRedBlue/BackSuspension";

	public static string BODY = "Dirt650CCRedBlue/Body";

	public static string FRONTSUSPENSION = "Dirt650CCRedBlue/FrontSuspension";

	public static string ICON = "Dirt650CCRedBlue/Icon";

	public static string WHEELBACK = "Dirt650CCRedBlue/WheelBack";

	public static string WHEELFRONT = "Dirt650CCRedBlue/WheelFront";
}
