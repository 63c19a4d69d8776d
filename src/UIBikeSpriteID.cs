/// <summary>
/// Twenty-four string keys under the UIBikeSprite prefix, each an icon name after the slash written
/// in lower camel case, such as iconDirt450cc. Each field name is that same text after the slash in
/// upper case, so ICONTHE1982 holds iconThe1982. The values are static fields rather than const, so
/// callers read them at runtime instead of having them copied into their own code at compile time,
/// and a reassignment here is seen by every later reader.
/// </summary>
public class UIBikeSpriteID
{
    public static string ICONACROBAT = "UIBikeSprite/iconAcrobat";
    public static string ICONCHOPPER = "UIBikeSprite/iconChopper";
    public static string ICONCOUNTRY = "UIBikeSprite/iconCountry";
    public static string ICONDAREDEVIL = "UIBikeSprite/iconDaredevil";
    public static string ICONDIRT450CC = "UIBikeSprite/iconDirt450cc";
    public static string ICONDIRT650CC = "UIBikeSprite/iconDirt650cc";
    public static string ICONENFORCER = "UIBikeSprite/iconEnforcer";
    public static string ICONFREESPIRIT = "UIBikeSprite/iconFreeSpirit";
    public static string ICONMOTOCROSS = "UIBikeSprite/iconMotocross";
    public static string ICONPROTOTYPE = "UIBikeSprite/iconPrototype";
    public static string ICONRAPIDO = "UIBikeSprite/iconRapido";
    public static string ICONRESPONSIBLE = "UIBikeSprite/iconResponsible";
    public static string ICONRETRO = "UIBikeSprite/iconRetro";
    public static string ICONROCKET = "UIBikeSprite/iconRocket";
    public static string ICONSOLDIER = "UIBikeSprite/iconSoldier";
    public static string ICONSPEEDSTER = "UIBikeSprite/iconSpeedster";
    public static string ICONTHE1982 = "UIBikeSprite/iconThe1982";
    public static string ICONTINY = "UIBikeSprite/iconTiny";
    public static string ICONTOECUTTER = "UIBikeSprite/iconToeCutter";
    public static string ICONTOKYO = "UIBikeSprite/iconTokyo";
    public static string ICONTOURNAMENT = "UIBikeSprite/iconTournament";
    public static string ICONTRIUMPH = "UIBikeSprite/iconTriumph";
    public static string ICONUNDEAD = "UIBikeSprite/iconUndead";
    public static string ICONWINNER = "UIBikeSprite/iconWinner";
}
