/// <summary>
/// Sprite paths under the MenuSprite folder.
/// </summary>
public class MenuSpriteID
{
	public static string BUTTONLEFT = "MenuSprite/buttonLeft";

	public static string BUTTONRIGHT = "MenuSprite/buttonRight";

	public static string ICONCHECKMARK = "MenuSprite/iconCheckmark";

	public static string ICONSINGLEPLAYER = "MenuSprite/iconSinglePlayer";

	public static string LEVELMETERICON = "MenuSprite/levelMeterIcon";

	public static string BUCKS = "MenuSprite/bucks";

	public static string BUTTONMORE = "MenuSprite/buttonMore";

	public static string ICONFACEBOOK = "MenuSprite/iconFacebook";

	public static string ICONGUEST = "MenuSprite/iconGuest";

	public static string AVATARFRAME = "MenuSprite/avatarFrame";
}
