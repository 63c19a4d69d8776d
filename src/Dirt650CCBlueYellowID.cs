/// <summary>
/// Holds six string keys prefixed "Dirt650CCBlueYellow/", splitting the wheel into WheelBack and
/// WheelFront entries alongside the body, both suspensions and the icon.
/// </summary>
public class Dirt650CCBlueYellowID
{
	public static string BACKSUSPENSION = "Dirt650CCBlueYellow/BackSuspension";

	public static string BODY = "Dirt650CCBlueYellow/Body";

	public static string FRONTSUSPENSION = "Dirt650CCBlueYellow/FrontSuspension";

	public static string ICON = "Dirt650CCBlueYellow/Icon";

	public static string WHEELBACK = "Dirt650CCBlueYellow/WheelBack";

	public static string WHEELFRONT = "Dirt650CCBlueYellow/WheelFront";
}
