/// <summary>
/// Six RiderWarrior keys; the two arm and two leg fields differ only in their 01 or 02 suffix,
/// which the strings keep too.
/// </summary>
public class RiderWarriorID
{
    public static string ARMFRONT01 = "RiderWarrior/ArmFront01";
    public static string ARMFRONT02 = "RiderWarrior/ArmFront02";
    public static string BODY = "RiderWarrior/Body";
    public static string HELMET = "RiderWarrior/Helmet";
    public static string LEGFRONT01 = "RiderWarrior/LegFront01";
    public static string LEGFRONT02 = "RiderWarrior/LegFront02";
}
