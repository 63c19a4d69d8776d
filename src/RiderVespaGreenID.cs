/// <summary>
/// Same six part fields as the other rider classes, here each value starting with RiderVespaGreen
/// followed by a slash and the part name.
/// </summary>
public class RiderVespaGreenID
{
    public static string ARMFRONT01 = "RiderVespaGreen/ArmFront01";
    public static string ARMFRONT02 = "RiderVespaGreen/ArmFront02";
    public static string BODY = "RiderVespaGreen/Body";
    public static string HELMET = "RiderVespaGreen/Helmet";
    public static string LEGFRONT01 = "RiderVespaGreen/LegFront01";
    public static string LEGFRONT02 = "RiderVespaGreen/LegFront02";
}
