using System.Collections;

/// <summary>
/// The backend's record of a match as the player sees it: their side, the opponent's side (empty
/// until a random opponent joins) and the round's state.
/// </summary>
public class Matchup
{
	public MatchupState State { get; private set; }
	public MatchupPlayer Player { get; private set; }
	public MatchupPlayer Opponent { get; private set; }

	public static Matchup FromJsonData(Hashtable data)
	{
		Matchup matchup = new Matchup();
		matchup.State = JsonUtil.ExtractString(data, "State") == "OVER" ? MatchupState.OVER : MatchupState.PENDING;
		matchup.Player = MatchupPlayer.FromJsonData(JsonUtil.ExtractHashtable(data, "Player"));
		matchup.Opponent = MatchupPlayer.FromJsonData(JsonUtil.ExtractHashtable(data, "Opponent"));
		return matchup;
	}
}
