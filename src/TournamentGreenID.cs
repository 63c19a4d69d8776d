/// <summary>
/// Holds five static string keys, each "TournamentGreen/" followed by BackSuspension, Body,
/// FrontSuspension, Icon or Wheel.
/// </summary>
public class TournamentGreenID
{
	public static string BACKSUSPENSION = "TournamentGreen/BackSuspension";

	public static string BODY = "TournamentGreen/Body";

	public static string FRONTSUSPENSION = "TournamentGreen/FrontSuspension";

	public static string ICON = "TournamentGreen/Icon";

	public static string WHEEL = "TournamentGreen/Wheel";
}
