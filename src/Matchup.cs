using System.Collections;

/// <summary>
/// The backend's record of a match as the player sees it: their side, the opponent's side (empty
/// until a random opponent joins) and the round's state. Until the player has seen the result of
/// the last round decided, the two turns are that round's, the previous result.
/// </summary>
public class Matchup
{
	public MatchupState State { get; private set; }
	public MatchupPlayer Player { get; private set; }
	public MatchupPlayer Opponent { get; private set; }

	/// <summary>
	/// The turns are those of a decided round: the round is over, or its result waits to be seen.
	/// </summary>
	public bool IsPreviousResult { get; private set; }
	public bool IsPreviousResultSeen { get; private set; }

	public static Matchup FromJsonData(Hashtable data)
	{
		Matchup matchup = new Matchup();
		matchup.State = JsonUtil.ExtractString(data, "State") == "OVER" ? MatchupState.OVER : MatchupState.PENDING;
		matchup.IsPreviousResult = true.Equals(data["PreviousResult"]);
		matchup.IsPreviousResultSeen = true.Equals(data["PreviousResultSeen"]);
		matchup.Player = MatchupPlayer.FromJsonData(JsonUtil.ExtractHashtable(data, "Player"));
		matchup.Opponent = MatchupPlayer.FromJsonData(JsonUtil.ExtractHashtable(data, "Opponent"));
		return matchup;
	}
}
