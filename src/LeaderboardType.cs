/// <summary>
/// Leaderboards, one for each best-time statistic of the same name in GameStats.
/// </summary>
public enum LeaderboardType
{
	best1kTime,
	best2kTime,
	best5kTime
}
