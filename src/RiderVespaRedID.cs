/// <summary>
/// Six RiderVespaRed part keys, set by static field initializers before the class's fields are
/// first read.
/// </summary>
public class RiderVespaRedID
{
    public static string ARMFRONT01 = "RiderVespaRed/ArmFront01";
    public static string ARMFRONT02 = "RiderVespaRed/ArmFront02";
    public static string BODY = "RiderVespaRed/Body";
    public static string HELMET = "RiderVespaRed/Helmet";
    public static string LEGFRONT01 = "RiderVespaRed/LegFront01";
    public static string LEGFRONT02 = "RiderVespaRed/LegFront02";
}
