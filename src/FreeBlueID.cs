/// <summary>
/// Holds six string keys prefixed "FreeBlue/": five FreeBike entries for body, front and back
/// suspension and front and back wheel, plus Icon.
/// </summary>
public class FreeBlueID
{
	public static string FREEBIKEBODY = "FreeBlue/FreeBikeBody";

	public static string FREEBIKESUSPENSIONBACK = "FreeBlue/FreeBikeSuspensionBack";

	public static string FREEBIKESUSPENSIONFRONT = "FreeBlue/FreeBikeSuspensionFront";

	public static string FREEBIKEWHEELBACK = "FreeBlue/FreeBikeWheelBack";

	public static string FREEBIKEWHEELFRONT = "FreeBlue/FreeBikeWheelFront";

	public static string ICON = "FreeBlue/Icon";
}
