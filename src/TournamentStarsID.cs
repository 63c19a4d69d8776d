/// <summary>
/// Holds five static string keys, each "TournamentStars/" followed by BackSuspension, Body,
/// FrontSuspension, Icon or Wheel.
/// </summary>
public class TournamentStarsID
{
	public static string BACKSUSPENSION = "TournamentStars/BackSuspension";

	public static string BODY = "TournamentStars/Body";

	public static string FRONTSUSPENSION = "TournamentStars/FrontSuspension";

	public static string ICON = "TournamentStars/Icon";

	public static string WHEEL = "TournamentStars/Wheel";
}
