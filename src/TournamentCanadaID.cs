/// <summary>
/// Holds five static string keys, each "TournamentCanada/" followed by BackSuspension, Body,
/// FrontSuspension, Icon or Wheel.
/// </summary>
public class TournamentCanadaID
{
	public static string BACKSUSPENSION = "TournamentCanada/BackSuspension";

	public static string BODY = "TournamentCanada/Body";

	public static string FRONTSUSPENSION = "TournamentCanada/FrontSuspension";

	public static string ICON = "TournamentCanada/Icon";

	public static string WHEEL = "TournamentCanada/Wheel";
}
