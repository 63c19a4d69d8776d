using System.Collections;

/// <summary>
/// A match of the lobby against a friend or a random opponent.
/// </summary>
public class MultiplayerMatch : Match
{
	public string Url { get; private set; }
	public Matchup Matchup { get; private set; }
	public User PlayerInfo { get; private set; }
	public User OpponentInfo { get; private set; }

	/// <summary>
	/// A finished match is played again as a rematch; OpponentInfo is null while a random match
	/// waits for its opponent.
	/// </summary>
	public static MultiplayerMatch FromJsonData(Hashtable data)
	{
		MultiplayerMatch match = new MultiplayerMatch();
		match.Url = JsonUtil.ExtractString(data, "Url");
		match.Matchup = Matchup.FromJsonData(data);
		if (match.Matchup.State == MatchupState.OVER)
		{
			match.GameMode = GameMode.multiplayerRematch;
		}
		else
		{
			match.GameMode = true.Equals(data["Random"]) ? GameMode.multiplayerRandom : GameMode.multiplayerFriend;
		}
		match.PlayerInfo = ToUser(match.Matchup.Player);
		match.OpponentInfo = ToUser(match.Matchup.Opponent);
		return match;
	}

	/// <summary>
	/// The bike the player chose for this match, with its paint job. A match they joined or were
	/// invited to is ridden on the last bike they chose.
	/// </summary>
	public override Bike Bike
	{
		get
		{
			if (Matchup.Player.BikeId == null)
			{
				BikesManager bikes = AutoSingleton<BikesManager>.Instance;
				string bikeId = Preference.GetString("lastSelectedBike", bikes.GetUnlockedBikes()[0].BikeConfig.BikeID);
				return bikes.GetAllBikes().Find(b => b.BikeConfig.BikeID == bikeId);
			}
			return new Bike(Database.BikesDB.GetBikeConfig(Matchup.Player.BikeId), Database.PaintJobsDB.GetPaintJobConfig(Matchup.Player.PaintJobId));
		}
	}

	public bool IsPlayableForPlayer()
	{
		return Matchup.State == MatchupState.PENDING && !Matchup.Player.Turn.Played;
	}

	private static User ToUser(MatchupPlayer player)
	{
		if (string.IsNullOrEmpty(player.FacebookId) && string.IsNullOrEmpty(player.Name))
		{
			return null;
		}
		return new User(player.FacebookId ?? string.Empty, player.Name, player.Name, true);
	}
}
