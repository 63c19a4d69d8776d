/// <summary>
/// Sprite paths under the MenuSprite folder.
/// </summary>
public class MenuSpriteID
{
	/// <summary>
	/// These paths are public static fields, not readonly, so any code can reassign one, and every
	/// later lookup sees the new path.
	/// </summary>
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

	/// <summary>
	/// On and off icons are listed in pairs here, one per setting, so either state of a setting has
	/// its own sprite.
	/// </summary>
	public static string ICONSOUNDSON = "MenuSprite/iconSoundsOn";

	public static string ICONSOUNDSOFF = "MenuSprite/iconSoundsOff";

	public static string ICONMUSICON = "MenuSprite/iconMusicOn";

	public static string ICONMUSICOFF = "MenuSprite/iconMusicOff";

	public static string ICONNOTIFICATIONSON = "MenuSprite/iconNotificationsOn";

	public static string ICONNOTIFICATIONSOFF = "MenuSprite/iconNotificationsOff";

	public static string ICONINVERTEDMODE = "MenuSprite/iconInvertedMode";

	public static string ICONLOCATIONPLAYLIST = "MenuSprite/iconLocationPlaylist";

	public static string ICONFEEDBACK = "MenuSprite/iconFeedback";

	public static string ICONSTATS = "MenuSprite/iconStats";

	public static string ICONTUTORIAL = "MenuSprite/iconTutorial";

	public static string ICONCLOUDON = "MenuSprite/iconCloudOn";

	/// <summary>
	/// One icon for each Language value.
	/// </summary>
	public static string ICONENGLISH = "MenuSprite/iconEnglish";

	public static string ICONFRENCH = "MenuSprite/iconFrench";

	public static string ICONCREDITS = "MenuSprite/iconCredits";

	public static string ICONFACEBOOKSQUARE = "MenuSprite/iconFacebookSquare";

	public static string ICONGAMECENTER = "MenuSprite/iconGameCenter";

	public static string ICONGOOGLEPLUS = "MenuSprite/iconGooglePlus";

	public static string ICONGOOGLEPLUSWHITE = "MenuSprite/iconGooglePlusWhite";

	public static string ICONBUCKS = "MenuSprite/iconBucks";

	public static string ICONX2 = "MenuSprite/iconX2";

	public static string ICONCUSTOMIZERIDER = "MenuSprite/iconCustomizeRider";

	public static string ICONITEMPURCHASEDSMALL = "MenuSprite/iconItemPurchasedSmall";

	/// <summary>
	/// MetroSliderBikes shows this on a bike that is not unlocked and needs a higher licence than
	/// the player's.
	/// </summary>
	public static string ICONLICENSEREQUIRED = "MenuSprite/iconLicenseRequired";

	public static string ICONPLAY = "MenuSprite/iconPlay";

	public static string ICONCHANGEBIKE = "MenuSprite/iconChangeBike";

	/// <summary>
	/// MetroSliderBikes shows this on a bike that is not unlocked but that the player's licence
	/// already allows.
	/// </summary>
	public static string ICONLOCK = "MenuSprite/iconLock";

	public static string ICONFRIENDS = "MenuSprite/iconFriends";

	public static string ICONRANDOMPLAYER = "MenuSprite/iconRandomPlayer";

	public static string BUTTONSPLITTER = "MenuSprite/buttonSplitter";

	public static string ICONMULTIPLAYER = "MenuSprite/iconMultiplayer";

	public static string ICONMOREGAMES = "MenuSprite/iconMoreGames";

	public static string BUTTONOPTIONS = "MenuSprite/buttonOptions";

	public static string ICONGAMENOTICE = "MenuSprite/iconGameNotice";

	public static string BUTTONBACK = "MenuSprite/buttonBack";

	public static string ICONITEMPURCHASED = "MenuSprite/iconItemPurchased";

	public static string ICONRESTART = "MenuSprite/iconRestart";

	public static string ICONSKIP = "MenuSprite/iconSkip";

	public static string ICONSTARS = "MenuSprite/iconStars";

	public static string ICONHOME = "MenuSprite/iconHome";

	public static string TROPHY = "MenuSprite/trophy";
}
