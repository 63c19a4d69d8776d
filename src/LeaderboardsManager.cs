using System.Collections.Generic;

/// <summary>
/// The backend's leaderboard scores of the player and their friends, by leaderboard.
/// </summary>
public class LeaderboardsManager : AutoSingleton<LeaderboardsManager>
{
	private Dictionary<LeaderboardType, List<LeaderboardScore>> _backendScores = new Dictionary<LeaderboardType, List<LeaderboardScore>>();

	public List<LeaderboardScore> GetBackendScores(LeaderboardType leaderboardType)
	{
		List<LeaderboardScore> scores;
		return _backendScores.TryGetValue(leaderboardType, out scores) ? scores : null;
	}

	public void ClearBackendScores()
	{
		_backendScores.Clear();
	}

	/// <summary>
	/// The distance ridden in the first minute of a run that lasted one; the player's best is kept.
	/// </summary>
	public void SubmitBestOneMinuteSprint(float seconds, int distance)
	{
		if (seconds >= 60f && distance > GetBestOneMinuteSprint())
		{
			Preference.SetString("BestOneMinuteSprint", distance.ToString());
		}
	}

	public int GetBestOneMinuteSprint()
	{
		return int.Parse(Preference.GetString("BestOneMinuteSprint", "0"));
	}
}
