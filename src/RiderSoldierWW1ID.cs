/// <summary>
/// Six string keys, one per body part, each the RiderSoldierWW1 prefix, a slash, then the part name
/// such as Helmet.
/// </summary>
public class RiderSoldierWW1ID
{
    public static string ARMFRONT01 = "RiderSoldierWW1/ArmFront01";
    public static string ARMFRONT02 = "RiderSoldierWW1/ArmFront02";
    public static string BODY = "RiderSoldierWW1/Body";
    public static string HELMET = "RiderSoldierWW1/Helmet";
    public static string LEGFRONT01 = "RiderSoldierWW1/LegFront01";
    public static string LEGFRONT02 = "RiderSoldierWW1/LegFront02";
}
