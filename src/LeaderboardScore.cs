/// <summary>
/// A player's score on one of the backend's leaderboards.
/// </summary>
public class LeaderboardScore
{
	public string _userId;

	public LeaderboardScore(string userId)
	{
		_userId = userId;
	}
}
