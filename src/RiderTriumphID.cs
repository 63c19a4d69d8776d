/// <summary>
/// Six keys joining the RiderTriumph prefix and a part name with a slash, the same six fields as
/// the sibling rider classes.
/// </summary>
public class RiderTriumphID
{
    public static string ARMFRONT01 = "RiderTriumph/ArmFront01";
    public static string ARMFRONT02 = "RiderTriumph/ArmFront02";
    public static string BODY = "RiderTriumph/Body";
    public static string HELMET = "RiderTriumph/Helmet";
    public static string LEGFRONT01 = "RiderTriumph/LegFront01";
    public static string LEGFRONT02 = "RiderTriumph/LegFront02";
}
