/// <summary>
/// Holds six string keys prefixed "FreeSilver/"; five part names start with FreeBike and cover the
/// body plus front and back suspension and wheel, and one is Icon.
/// </summary>
public class FreeSilverID
{
	public static string FREEBIKEBODY = "FreeSilver/FreeBikeBody";

	public static string FREEBIKESUSPENSIONBACK = "FreeSilver/FreeBikeSuspensionBack";

	public static string FREEBIKESUSPENSIONFRONT = "FreeSilver/FreeBikeSuspensionFront";

	public static string FREEBIKEWHEELBACK = "FreeSilver/FreeBikeWheelBack";

	public static string FREEBIKEWHEELFRONT = "FreeSilver/FreeBikeWheelFront";

	public static string ICON = "FreeSilver/Icon";
}
