/// <summary>
/// Six RiderSpace part keys; the fields are static but not readonly, so any code can reassign them
/// at runtime.
/// </summary>
public class RiderSpaceID
{
    public static string ARMFRONT01 = "RiderSpace/ArmFront01";
    public static string ARMFRONT02 = "RiderSpace/ArmFront02";
    public static string BODY = "RiderSpace/Body";
    public static string HELMET = "RiderSpace/Helmet";
    public static string LEGFRONT01 = "RiderSpace/LegFront01";
    public static string LEGFRONT02 = "RiderSpace/LegFront02";
}
