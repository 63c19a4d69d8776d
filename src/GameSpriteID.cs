/// <summary>
/// Holds string keys prefixed "GameSprite/", one static field each. Field names are the text after
/// the slash in upper case with underscores kept, so CRATE_PIECE_3 holds
/// "GameSprite/crate_piece_3", while the stored text keeps camel case, as in
/// "bannerMultiplayerFlag"; only VS is upper case after the slash. Numbered entries come in sets,
/// such as crate pieces 1 to 6 and green arrows 01 to 04, and the high-score and race-over entries
/// differ only by an En or Fr suffix. As static fields rather than const, they are read at run time
/// instead of compiled into callers.
/// </summary>
public class GameSpriteID
{
	public static string VS = "GameSprite/VS";

	public static string BANNERMULTIPLAYER = "GameSprite/bannerMultiplayer";

	public static string BANNERMULTIPLAYERFLAG = "GameSprite/bannerMultiplayerFlag";

	public static string BANNERRESULTS01 = "GameSprite/bannerResults01";

	public static string BANNERRESULTS02 = "GameSprite/bannerResults02";

	public static string BUTTONPAUSE = "GameSprite/buttonPause";

	public static string CRATE = "GameSprite/crate";

	public static string CRATE_PIECE_1 = "GameSprite/crate_piece_1";

	public static string CRATE_PIECE_2 = "GameSprite/crate_piece_2";

	public static string CRATE_PIECE_3 = "GameSprite/crate_piece_3";

	public static string CRATE_PIECE_4 = "GameSprite/crate_piece_4";

	public static string CRATE_PIECE_5 = "GameSprite/crate_piece_5";

	public static string CRATE_PIECE_6 = "GameSprite/crate_piece_6";

	public static string EXPLOSIVE = "GameSprite/explosive";

	public static string EXPLOSIVE2 = "GameSprite/explosive2";

	public static string GHOSTARROW = "GameSprite/ghostArrow";

	public static string GREENARROW01 = "GameSprite/greenArrow01";

	public static string GREENARROW02 = "GameSprite/greenArrow02";

	public static string GREENARROW03 = "GameSprite/greenArrow03";

	public static string GREENARROW04 = "GameSprite/greenArrow04";

	public static string ICONFLAG = "GameSprite/iconFlag";

	public static string ICONGAS = "GameSprite/iconGas";

	public static string ICONGOOGLEPLAYGREY = "GameSprite/iconGooglePlayGrey";

	public static string ICONGOOGLEPLAYWHITE = "GameSprite/iconGooglePlayWhite";

	public static string ICONMEGABOOST = "GameSprite/iconMegaBoost";

	public static string ICONNEWHIGHSCOREEN = "GameSprite/iconNewHighScoreEn";

	public static string ICONNEWHIGHSCOREFR = "GameSprite/iconNewHighScoreFr";

	public static string ICONNITRO = "GameSprite/iconNitro";

	public static string ICONRACEOVEREN = "GameSprite/iconRaceOverEn";

	public static string ICONRACEOVERFR = "GameSprite/iconRaceOverFr";

	public static string ICONSMALLFLAGS = "GameSprite/iconSmallFlags";

	public static string ICONSTAR = "GameSprite/iconStar";

	public static string ICONTRACKGAS = "GameSprite/iconTrackGas";

	public static string MISSIONSTAMP = "GameSprite/missionStamp";

	public static string PLAYERSIGN01 = "GameSprite/playerSign01";

	public static string PLAYERSIGN02 = "GameSprite/playerSign02";

	public static string POWERUPCAN01 = "GameSprite/powerUpCan01";

	public static string POWERUPCAN02 = "GameSprite/powerUpCan02";

	public static string POWERUPOVERDRIVE01 = "GameSprite/powerUpOverdrive01";

	public static string POWERUPOVERDRIVE02 = "GameSprite/powerUpOverdrive02";

	public static string POWERUPSPRING01 = "GameSprite/powerUpSpring01";

	public static string POWERUPSPRING02 = "GameSprite/powerUpSpring02";

	public static string ROADSIGN01 = "GameSprite/roadSign01";

	public static string ROADSIGN02 = "GameSprite/roadSign02";

	public static string SPRITEROUNDARROW = "GameSprite/spriteRoundArrow";

	public static string X2 = "GameSprite/x2";
}
