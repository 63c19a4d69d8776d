using System.Collections;

/// <summary>
/// One side of a matchup: who plays it, on which bike, their turn of the round and the rounds they
/// won and lost.
/// </summary>
public class MatchupPlayer
{
	public string FacebookId { get; private set; }
	public string GameCenterId { get; private set; }
	public string Name { get; private set; }
	public string BikeId { get; private set; }
	public string PaintJobId { get; private set; }
	public MatchupTurn Turn { get; private set; }
	public int TotalWins { get; private set; }
	public int TotalLosses { get; private set; }

	public static MatchupPlayer FromJsonData(Hashtable data)
	{
		MatchupPlayer player = new MatchupPlayer();
		player.FacebookId = JsonUtil.ExtractString(data, "FacebookId");
		player.GameCenterId = JsonUtil.ExtractString(data, "GameCenterId");
		player.Name = JsonUtil.ExtractString(data, "Name", string.Empty);
		player.BikeId = JsonUtil.ExtractString(data, "BikeId");
		player.PaintJobId = JsonUtil.ExtractString(data, "PaintJobId");
		player.TotalWins = JsonUtil.ExtractInt(data, "Wins");
		player.TotalLosses = JsonUtil.ExtractInt(data, "Losses");
		player.Turn = MatchupTurn.FromJsonData(JsonUtil.ExtractHashtable(data, "Turn"));
		return player;
	}
}
