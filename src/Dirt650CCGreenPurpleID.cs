/// <summary>
/// Holds six string keys prefixed "Dirt650CCGreenPurple/"; the wheel is split into WheelBack and
/// WheelFront, next to entries for body, both suspensions and the icon.
/// </summary>
public class Dirt650CCGreenPurpleID
{
	public static string BACKSUSPENSION = "Dirt650CCGreenPurple/BackSuspension";

	public static string BODY = "Dirt650CCGreenPurple/Body";

	public static string FRONTSUSPENSION = "Dirt650CCGreenPurple/FrontSuspension";

	public static string ICON = "Dirt650CCGreenPurple/Icon";

	public static string WHEELBACK = "Dirt650CCGreenPurple/WheelBack";

	public static string WHEELFRONT = "Dirt650CCGreenPurple/WheelFront";
}
