using System.Collections;

/// <summary>
/// A player's turn in the round: whether it is played and where its replay is. The replay itself
/// is downloaded apart, when the match is about to be played.
/// </summary>
public class MatchupTurn
{
	public bool Played { get; private set; }
	public string ReplayUrl { get; private set; }
	public string ReplayData { get; private set; }

	public static MatchupTurn FromJsonData(Hashtable data)
	{
		MatchupTurn turn = new MatchupTurn();
		turn.Played = data != null && true.Equals(data["Played"]);
		turn.ReplayUrl = JsonUtil.ExtractString(data, "ReplayUrl");
		return turn;
	}

	public void SetReplayDataFromReplayUrl(string replayData)
	{
		ReplayData = replayData;
	}
}
