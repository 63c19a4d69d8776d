/// <summary>
/// Holds five string keys prefixed "Gunmetal/", with the wheel split into WheelBack and WheelFront
/// entries.
/// </summary>
public class GunmetalID
{
	public static string BODY = "Gunmetal/Body";

	public static string FRONTSUSPENSION = "Gunmetal/FrontSuspension";

	public static string ICON = "Gunmetal/Icon";

	public static string WHEELBACK = "Gunmetal/WheelBack";

	public static string WHEELFRONT = "Gunmetal/WheelFront";
}
