/// <summary>
/// Six RiderWinged part keys, each value the RiderWinged prefix, a slash and the part name in mixed
/// case.
/// </summary>
public class RiderWingedID
{
    public static string ARMFRONT01 = "RiderWinged/ArmFront01";
    public static string ARMFRONT02 = "RiderWinged/ArmFront02";
    public static string BODY = "RiderWinged/Body";
    public static string HELMET = "RiderWinged/Helmet";
    public static string LEGFRONT01 = "RiderWinged/LegFront01";
    public static string LEGFRONT02 = "RiderWinged/LegFront02";
}
