/// <summary>
/// A player's score on one of the backend's leaderboards.
/// </summary>
public class LeaderboardScore
{
	public string _userId;
}
