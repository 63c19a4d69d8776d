/// <summary>
/// Holds six string keys prefixed "FreeBlack/"; five part names begin with FreeBike and cover the
/// body plus front and back suspension and wheel, and one is Icon.
/// </summary>
public class FreeBlackID
{
	public static string FREEBIKEBODY = "FreeBlack/FreeBikeBody";

	public static string FREEBIKESUSPENSIONBACK = "FreeBlack/FreeBikeSuspensionBack";

	public static string FREEBIKESUSPENSIONFRONT = "FreeBlack/FreeBikeSuspensionFront";

	public static string FREEBIKEWHEELBACK = "FreeBlack/FreeBikeWheelBack";

	public static string FREEBIKEWHEELFRONT = "FreeBlack/FreeBikeWheelFront";

	public static string ICON = "FreeBlack/Icon";
}
