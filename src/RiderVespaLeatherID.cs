/// <summary>
/// Six RiderVespaLeather keys; every value is the class name without its ID suffix, a slash, then
/// the field name in mixed case, so ARMFRONT01 gives ArmFront01.
/// </summary>
public class RiderVespaLeatherID
{
    public static string ARMFRONT01 = "RiderVespaLeather/ArmFront01";
    public static string ARMFRONT02 = "RiderVespaLeather/ArmFront02";
    public static string BODY = "RiderVespaLeather/Body";
    public static string HELMET = "RiderVespaLeather/Helmet";
    public static string LEGFRONT01 = "RiderVespaLeather/LegFront01";
    public static string LEGFRONT02 = "RiderVespaLeather/LegFront02";
}
