using System.Collections;

/// <summary>
/// A player's turn in the round: what they scored and earned, and where its replay is. A turn sent
/// is played once it is finalized. The replay itself is downloaded apart, when the match is about
/// to be played.
/// </summary>
public class MatchupTurn
{
	public bool Played { get; private set; }
	public string ReplayUrl { get; private set; }
	public string ReplayData { get; private set; }
	public int Score { get; private set; }
	public int Xp { get; private set; }
	public int Stars { get; private set; }
	public int RetryCount { get; private set; }
	public int CrashDistance { get; private set; }
	public string HeadSkinId { get; private set; }
	public string BodySkinId { get; private set; }

	public static MatchupTurn FromJsonData(Hashtable data)
	{
		MatchupTurn turn = new MatchupTurn();
		turn.Played = data != null && true.Equals(data["Played"]);
		turn.ReplayUrl = JsonUtil.ExtractString(data, "ReplayUrl");
		turn.Score = JsonUtil.ExtractInt(data, "Score");
		turn.Xp = JsonUtil.ExtractInt(data, "Xp");
		turn.Stars = JsonUtil.ExtractInt(data, "Stars");
		turn.RetryCount = JsonUtil.ExtractInt(data, "Retries");
		turn.CrashDistance = JsonUtil.ExtractInt(data, "CrashDistance");
		turn.HeadSkinId = JsonUtil.ExtractString(data, "HeadSkin");
		turn.BodySkinId = JsonUtil.ExtractString(data, "BodySkin");
		return turn;
	}

	public void SetReplayDataFromReplayUrl(string replayData)
	{
		ReplayData = replayData;
	}
}
